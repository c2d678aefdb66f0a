// Stands in for android.opengl.GLES20: the stand-in device's GL reports a 4096-pixel texture
// limit, and nothing without a current context (as GL leaves the output untouched then).
namespace Android.Opengl
{
    public static class GLES20
    {
        public const int GlMaxTextureSize = 0x0D33;

        public static void GlGetIntegerv(int pname, int[] @params, int offset)
        {
            if (EGL14.Current != null && pname == GlMaxTextureSize)
            {
                @params[offset] = 4096;
            }
        }
    }
}
