// Stands in for android.text.TextPaint: the paint that spans update for drawing text.
namespace Android.Text
{
    public class TextPaint : Android.Graphics.Paint
    {
    }
}
