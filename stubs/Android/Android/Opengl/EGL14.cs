// Stands in for android.opengl.EGL14. The stand-in device has no GPU: EGL hands out one display,
// config, surface and context, and GLES20 answers queries for the context made current.
namespace Android.Opengl
{
    public static class EGL14
    {
        public const int EglColorBufferType = 0x303F;
        public const int EglRgbBuffer = 0x308E;
        public const int EglLevel = 0x3029;
        public const int EglRenderableType = 0x3040;
        public const int EglOpenglEs2Bit = 0x0004;
        public const int EglSurfaceType = 0x3033;
        public const int EglPbufferBit = 0x0001;
        public const int EglNone = 0x3038;
        public const int EglWidth = 0x3057;
        public const int EglHeight = 0x3056;
        public const int EglContextClientVersion = 0x3098;
        public const int EglDefaultDisplay = 0;

        public static EGLContext EglNoContext { get; } = new EGLContext();

        public static EGLSurface EglNoSurface { get; } = new EGLSurface();

        internal static EGLContext Current { get; private set; }

        public static EGLDisplay EglGetDisplay(int displayId) => new EGLDisplay();

        public static bool EglInitialize(EGLDisplay dpy, int[] major, int majorOffset, int[] minor, int minorOffset)
        {
            major[majorOffset] = 1;
            minor[minorOffset] = 4;
            return true;
        }

        public static bool EglChooseConfig(EGLDisplay dpy, int[] attribList, int attribListOffset, EGLConfig[] configs, int configsOffset, int configSize, int[] numConfig, int numConfigOffset)
        {
            if (configSize > 0)
            {
                configs[configsOffset] = new EGLConfig();
            }

            numConfig[numConfigOffset] = configSize > 0 ? 1 : 0;
            return true;
        }

        public static EGLSurface EglCreatePbufferSurface(EGLDisplay dpy, EGLConfig config, int[] attribList, int offset) => new EGLSurface();

        public static EGLContext EglCreateContext(EGLDisplay dpy, EGLConfig config, EGLContext shareContext, int[] attribList, int offset) => new EGLContext();

        /// <summary>
        /// EGL makes a context current per thread; this stub keeps one current context for the
        /// whole process.
        /// </summary>
        public static bool EglMakeCurrent(EGLDisplay dpy, EGLSurface draw, EGLSurface read, EGLContext ctx)
        {
            Current = ctx == EglNoContext ? null : ctx;
            return true;
        }

        public static bool EglDestroySurface(EGLDisplay dpy, EGLSurface surface) => true;

        public static bool EglDestroyContext(EGLDisplay dpy, EGLContext ctx) => true;

        public static bool EglTerminate(EGLDisplay dpy) => true;
    }
}
