// Stands in for android.opengl.EGLContext, a handle of the stand-in EGL.
namespace Android.Opengl
{
    public class EGLContext : Java.Lang.Object
    {
    }
}
