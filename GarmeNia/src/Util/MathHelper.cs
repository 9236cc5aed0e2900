namespace GarmeNia.Util
{
    public static class MathHelper
    {
        /// <summary>
        /// Limits value to the range min..max, both ends included.
        /// </summary>
        public static int Clamp(int value, int min, int max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }
    }
}
