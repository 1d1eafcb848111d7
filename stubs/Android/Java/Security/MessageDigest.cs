// Plain Android stand-in (stubs/): java.security.MessageDigest on .NET's hash algorithms.
namespace Java.Security
{
    public partial class MessageDigest : Java.Lang.Object
    {
        readonly System.Security.Cryptography.IncrementalHash hash;

        /// <summary>
        /// Only SHA-1, SHA-256, SHA-512 and MD5 map here; Android's SHA-224 and SHA-384 give
        /// NoSuchAlgorithmException.
        /// </summary>
        MessageDigest(System.Security.Cryptography.HashAlgorithmName name) { hash = System.Security.Cryptography.IncrementalHash.CreateHash(name); }

        /// <summary>"SHA"/"SHA-1", "SHA-256", "SHA-512" or "MD5".</summary>
        public static MessageDigest GetInstance(string algorithm) => new MessageDigest(algorithm.ToUpperInvariant() switch
        {
            "SHA" or "SHA-1" or "SHA1" => System.Security.Cryptography.HashAlgorithmName.SHA1,
            "SHA-256" => System.Security.Cryptography.HashAlgorithmName.SHA256,
            "SHA-512" => System.Security.Cryptography.HashAlgorithmName.SHA512,
            "MD5" => System.Security.Cryptography.HashAlgorithmName.MD5,
            _ => throw new NoSuchAlgorithmException(algorithm + " MessageDigest not available")
        });

        public void Update(byte[] input) => hash.AppendData(input);

        public byte[] Digest() => hash.GetHashAndReset();
    }

    public partial class NoSuchAlgorithmException : Java.Lang.Exception
    {
        public NoSuchAlgorithmException(string message) : base(message) { }
    }
}
