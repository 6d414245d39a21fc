/*
 * Picks random spawn coordinates: x is in -30..-13 or 12..29, never near the centre, and y is in
 * -13..12, because Next excludes its upper bound.
 */
using System;

namespace Assets.Scripts.Helpers
{
    public static class AxisHelper
    {
        public static int GetX(Random random)
        {
            int[] value = { random.Next(-30, -12), random.Next(12, 30) };
            return value[random.Next(value.Length)];
        }

        public static int GetY(Random random)
        {
            return random.Next(-13, 13);
        }
    }
}
