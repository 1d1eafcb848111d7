/*
 * Runs ML Kit barcode detection on an Android bitmap and returns each detected code's raw value as
 * a ScanResult. The callback overload starts a detection task and attaches two Java listener
 * objects. The success listener turns the Java result list into Barcode objects. Both listeners
 * report exceptions as a one-element array holding an error ScanResult. The awaitable overload
 * wraps the callback overload by polling a shared local until the callback has stored an array.
 */
using Android.Content;
using Android.Gms.Tasks;
using Android.Graphics;
using System;
using System.Linq;
using Xamarin.Google.MLKit.Vision.BarCode;
using Xamarin.Google.MLKit.Vision.Barcode.Common;
using Xamarin.Google.MLKit.Vision.Common;
using System.Collections.Generic;
using Android.Runtime;

namespace AlreTor.Scanner
{
    public static class BarcodeScanner
    {
        public static void ScanImage(Bitmap image, Action<ScanResult[]> scanResult)
        {
            // Rotation 0 means the bitmap is analysed as it is stored, without being turned.
            InputImage inputImage = InputImage.FromBitmap(image, 0);
            // A new client is created on each call, and Process returns a pending task, so results
            // arrive only through the listeners attached below.
            Task task = Xamarin.Google.MLKit.Vision.BarCode.BarcodeScanning.GetClient(new BarcodeScannerOptions.Builder().EnableAllPotentialBarcodes().Build()).Process(inputImage);
            task.AddOnSuccessListener(new ScannerSuccessListener(delegate (List<Barcode> barcodes)
            {
                List<ScanResult> results = new List<ScanResult>();
                // If no barcodes are found, the callback receives an empty array, not null, so an
                // empty result can be told apart from an error result.
                barcodes.ForEach(x => results.Add(new ScanResult(x.RawValue)));
                scanResult?.Invoke(results.ToArray());
            }, delegate (Exception ex)
            {
                scanResult?.Invoke(new ScanResult[] { new ScanResult(ex) });
            }));
            task.AddOnFailureListener(new ScannerFailureListener(delegate (Exception ex)
            {
                scanResult?.Invoke(new ScanResult[] { new ScanResult(ex) });
            }));
        }

        public static async System.Threading.Tasks.Task<ScanResult[]> ScanImage(Bitmap image)
        {
            ScanResult[] result = null;
            // Any array, even an empty one, ends the wait loop below.
            ScanImage(image, delegate (ScanResult[] x) { result = x ?? []; });
            // Polls every 10 ms on a thread-pool thread until a listener has run, so this await
            // completes only after one of the listeners fires.
            await System.Threading.Tasks.Task.Run(delegate ()
            {
                while (result == null)
                    System.Threading.Thread.Sleep(10);
            });
            return result?.ToArray();
        }

        class ScannerSuccessListener : Java.Lang.Object, IOnSuccessListener
        {
            private readonly Action<List<Barcode>> _onSuccess;
            private readonly Action<Exception> _onError;

            public ScannerSuccessListener(Action<List<Barcode>> onSuccess)
            {
                _onSuccess = onSuccess;
            }

            public ScannerSuccessListener(Action<List<Barcode>> onSuccess, Action<Exception> onError)
            {
                _onSuccess = onSuccess;
                _onError = onError;
            }

            public void OnSuccess(Java.Lang.Object result)
            {
                try
                {
                    var barcodes = (Android.Runtime.JavaList)result;
                    var barcodeList = new List<Barcode>();

                    for (int i = 0; i < barcodes.Count; i++)
                    {
                        var barcode = (Barcode)barcodes[i];
                        barcodeList.Add(barcode);
                    }

                    _onSuccess?.Invoke(barcodeList);
                }
                catch (Exception ex)
                {
                    // Any exception in the try block reaches the error callback wrapped in an
                    // InvalidCastException, with the original as its inner exception. This
                    // includes an exception thrown by the success callback itself.
                    _onError?.Invoke(new InvalidCastException("Failed to cast result to Android.Runtime.JavaList", ex));
                }
            }
        }

        class ScannerFailureListener : Java.Lang.Object, IOnFailureListener
        {
            private readonly Action<Exception> _onFailure;

            public ScannerFailureListener(Action<Exception> onFailure)
            {
                _onFailure = onFailure;
            }

            public void OnFailure(Java.Lang.Exception e)
            {
                _onFailure?.Invoke(e);
            }
        }
    }
}
