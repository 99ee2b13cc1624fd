// Stand-in for UnityEngine's Random (engine stand-in: System.Random).
using System;

namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random s_Random = new System.Random();

        // Inclusive range, as Unity's float Range.
        public static float Range(float min, float max)
        {
            // NextDouble is below 1, so max never comes back, though Unity's float Range includes
            // it.
            return min + (float)s_Random.NextDouble() * (max - min);
        }

        // max is exclusive, as Unity's int Range.
        public static int Range(int min, int max)
        {
            if (max < min)
            {
                return s_Random.Next(max + 1, min + 1);
            }
            return max > min ? s_Random.Next(min, max) : min;
        }

        public static float value
        {
            get { return (float)s_Random.NextDouble(); }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = s_Random.NextDouble() * Math.PI * 2.0;
                double r = Math.Sqrt(s_Random.NextDouble());
                return new Vector2((float)(Math.Cos(angle) * r), (float)(Math.Sin(angle) * r));
            }
        }
    }
}
