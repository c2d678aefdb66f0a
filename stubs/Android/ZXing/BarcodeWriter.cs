// Stands in for ZXing.Net.Mobile's Android BarcodeWriter (not served here; ZXing.Net is): encodes a
// text into a barcode bitmap through its renderer.
using Android.Graphics;

namespace ZXing.Mobile
{
    public class BarcodeWriter : BarcodeWriter<Bitmap>
    {
        public BarcodeWriter()
        {
            Renderer = new BitmapRenderer();
        }
    }
}
