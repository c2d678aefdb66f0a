// Stands in for android.opengl.EGLDisplay, a handle of the stand-in EGL.
namespace Android.Opengl
{
    public class EGLDisplay : Java.Lang.Object
    {
    }
}
