// Stands in for android.opengl.EGLConfig, a handle of the stand-in EGL.
namespace Android.Opengl
{
    public class EGLConfig : Java.Lang.Object
    {
    }
}
