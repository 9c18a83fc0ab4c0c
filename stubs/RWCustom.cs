// Stand-in for the game's RWCustom helpers that the plug-in calls.
using UnityEngine;

namespace RWCustom
{
    public static class Custom
    {
        public static string GetFont()
        {
            return "font";
        }

        /// <summary>
        /// The unit vector at an angle in degrees, 0 pointing up and 90 to the right.
        /// </summary>
        public static Vector2 DegToVec(float ang)
        {
            float rad = ang * (float)System.Math.PI / 180f;
            return new Vector2(Mathf.Sin(rad), (float)System.Math.Cos(rad));
        }

        /// <summary>
        /// A random unit vector.
        /// </summary>
        public static Vector2 RNV()
        {
            return DegToVec(Random.value * 360f);
        }
    }

    public struct IntVector2
    {
        public int x;
        public int y;
    }
}
