/*
 * Kinds of scan a ScannerView can be given; Barcode is the only one.
 */
namespace AlreTor.Scanner
{
    public enum ScanType
    {
        Barcode
    }
}
