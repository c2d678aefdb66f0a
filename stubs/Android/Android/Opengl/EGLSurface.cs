// Stands in for android.opengl.EGLSurface, a handle of the stand-in EGL.
namespace Android.Opengl
{
    public class EGLSurface : Java.Lang.Object
    {
    }
}
