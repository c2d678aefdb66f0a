// Stands in for java.lang.Math.
namespace Java.Lang
{
    public static class Math
    {
        public static float Min(float a, float b) => System.Math.Min(a, b);

        public static int Max(int a, int b) => System.Math.Max(a, b);

        /// <summary>
        /// Rounds half up, as Java does (2.5 gives 3, -2.5 gives -2).
        /// </summary>
        public static int Round(float a) => (int)System.Math.Floor(a + 0.5f);
    }
}
