using System;

namespace AlreTor.Scanner
{
    /// <summary>
    /// Result of one scan: decoded text, or an exception when scanning failed.
    /// </summary>
    public class ScanResult
    {
        public string Data { get; private set; }
        public string Url { get; private set; }
        public bool IsUrl => Url != null;
        public Exception Error { get; private set; }
        public bool IsError => Error != null;

        public ScanResult(string data) 
        {
            Data = data;

            if (data != null)
            {
                // Case and surrounding whitespace are ignored for the check, but Url keeps the
                // untrimmed original text.
                var scanData = data.Trim().ToLower();
                if (scanData.StartsWith("http://", StringComparison.InvariantCulture) || scanData.StartsWith("https://", StringComparison.InvariantCulture))
                    Url = data;
            }
        }

        public ScanResult(Exception ex) 
        {
            Error = ex; 
        }
    }
}
