// Plain Android stand-in (stubs/): a bitmap keeps its pixels (ARGB colour ints, row by row).
using System;

namespace Android.Graphics
{
    public sealed partial class Bitmap : Java.Lang.Object
    {
        readonly int[] pixels;

        Bitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0)
                throw new ArgumentException("width and height must be > 0");
            Width = width;
            Height = height;
            BitmapConfig = config;
            pixels = new int[width * height];
        }

        public int Width { get; }

        public int Height { get; }

        public Config BitmapConfig { get; }

        /// <summary>The encoded picture a loaded bitmap came from (its pixels are not decoded here); else null.</summary>
        public byte[] Bytes { get; internal set; }

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height, config);

        public static Bitmap CreateBitmap(int[] colors, int width, int height, Config config)
        {
            var bitmap = new Bitmap(width, height, config);
            bitmap.SetPixels(colors, 0, width, 0, 0, width, height);
            return bitmap;
        }

        public void GetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
            for (int row = 0; row < height; row++)
                Array.Copy(this.pixels, (y + row) * Width + x, pixels, offset + row * stride, width);
        }

        public void SetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
            for (int row = 0; row < height; row++)
                Array.Copy(pixels, offset + row * stride, this.pixels, (y + row) * Width + x, width);
        }

        public bool IsRecycled { get; private set; }

        /// <summary>
        /// Ignores config and isMutable and copies the pixels as they are; Android converts to the
        /// given config and honours mutability.
        /// </summary>
        public Bitmap Copy(Config config, bool isMutable) => CreateBitmap(this, 0, 0, Width, Height);

        /// <summary>
        /// Only sets the flag: the pixels stay readable and writable, where Android throws on pixel
        /// access after recycling.
        /// </summary>
        public void Recycle() => IsRecycled = true;

        /// <summary>
        /// No range check: an x past the row end reads the next row's pixel instead of throwing
        /// IllegalArgumentException as Android does.
        /// </summary>
        public int GetPixel(int x, int y) => pixels[y * Width + x];

        /// <summary>
        /// Every bitmap is writable here, including one made from a colour array, which Android
        /// makes immutable and refuses to change.
        /// </summary>
        public void SetPixel(int x, int y, int color) => pixels[y * Width + x] = color;

        /// <summary>Nearest-neighbour scaling.</summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            // filter is ignored; Android filters the scaled pixels when it is true.
            var scaled = new Bitmap(dstWidth, dstHeight, src.BitmapConfig);
            for (int y = 0; y < dstHeight; y++)
                for (int x = 0; x < dstWidth; x++)
                    scaled.pixels[y * dstWidth + x] = src.pixels[(y * src.Height / dstHeight) * src.Width + x * src.Width / dstWidth];
            return scaled;
        }

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height)
            => CreateBitmap(source, x, y, width, height, null, false);

        /// <summary>
        /// The part of the source, transformed by the matrix (if any) into a bitmap that just
        /// holds it; each target pixel takes the source pixel it comes from.
        /// </summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            // filter is ignored, so rotated or scaled parts are never smoothed, as Android smooths
            // them when it is true.
            if (x < 0 || y < 0 || width <= 0 || height <= 0 || x + width > source.Width || y + height > source.Height)
                throw new ArgumentException("the part must lie within the source bitmap");
            m ??= new Matrix();
            var corners = new[] { 0f, 0f, width, 0f, 0f, height, width, height };
            m.MapPoints(corners);
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            for (int i = 0; i < 8; i += 2)
            {
                minX = Math.Min(minX, corners[i]); maxX = Math.Max(maxX, corners[i]);
                minY = Math.Min(minY, corners[i + 1]); maxY = Math.Max(maxY, corners[i + 1]);
            }
            var result = new Bitmap((int)Math.Round(maxX - minX), (int)Math.Round(maxY - minY), source.BitmapConfig);
            var inverse = m.Inverted();
            var point = new float[2];
            for (int ty = 0; ty < result.Height; ty++)
                for (int tx = 0; tx < result.Width; tx++)
                {
                    point[0] = tx + minX + 0.5f;
                    point[1] = ty + minY + 0.5f;
                    inverse.MapPoints(point);
                    int sx = (int)Math.Floor(point[0]), sy = (int)Math.Floor(point[1]);
                    if (sx >= 0 && sy >= 0 && sx < width && sy < height)
                        result.pixels[ty * result.Width + tx] = source.pixels[(y + sy) * source.Width + x + sx];
                }
            return result;
        }

        /// <summary>PNG is written from the pixels (8-bit RGBA, no filter); there is no JPEG or WebP encoder on the stand-in: nothing is written for those.</summary>
        public bool Compress(CompressFormat format, int quality, System.IO.Stream stream)
        {
            if (format != CompressFormat.Png)
                return false;
            var rows = new System.IO.MemoryStream();
            using (var zlib = new System.IO.Compression.ZLibStream(rows, System.IO.Compression.CompressionLevel.Optimal, true))
                for (int y = 0; y < Height; y++)
                {
                    zlib.WriteByte(0);
                    for (int x = 0; x < Width; x++)
                    {
                        var c = pixels[y * Width + x];
                        zlib.Write(new[] { (byte)(c >> 16), (byte)(c >> 8), (byte)c, (byte)(c >> 24) });
                    }
                }
            stream.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var header = new byte[13];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header, Width);
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), Height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(stream, "IHDR", header);
            WriteChunk(stream, "IDAT", rows.ToArray());
            WriteChunk(stream, "IEND", Array.Empty<byte>());
            return true;
        }

        static void WriteChunk(System.IO.Stream stream, string type, byte[] data)
        {
            var chunk = new byte[data.Length + 4];
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, chunk, 0);
            data.CopyTo(chunk, 4);
            uint crc = 0xFFFFFFFF;
            foreach (var b in chunk)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            var length = new byte[4];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(length, data.Length);
            stream.Write(length);
            stream.Write(chunk);
            var sum = new byte[4];
            System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(sum, ~crc);
            stream.Write(sum);
        }

        public sealed partial class CompressFormat : Java.Lang.Enum
        {
            CompressFormat() : base(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { }

            public static CompressFormat Jpeg { get; } = new CompressFormat();
            public static CompressFormat Png { get; } = new CompressFormat();
            public static CompressFormat Webp { get; } = new CompressFormat();
        }

        public sealed partial class Config : Java.Lang.Object
        {
            Config() { }

            public static Config Argb8888 { get; } = new Config();
        }
    }
}
