// Stand-in for the ZXing.Net.Mobile package: MobileBarcodeScanner, the camera scanner. Scan()
// returns the code named by BELROVIO_CAMERA (read at scan time) as a QR code, or null (cancelled)
// when the setting is missing or empty.
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanner
    {
        public string CancelButtonText { get; set; }

        public Task<Result> Scan()
        {
            var text = Environment.GetEnvironmentVariable("BELROVIO_CAMERA");
            if (string.IsNullOrEmpty(text))
            {
                DeviceLog.Add($"[Scanner] cancelled ({CancelButtonText})");
                return Task.FromResult<Result>(null);
            }

            DeviceLog.Add($"[Scanner] {text}");
            return Task.FromResult(new Result(text, null, null, BarcodeFormat.QR_CODE));
        }
    }
}
