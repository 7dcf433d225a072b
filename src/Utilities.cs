public static class Utilities
{
    /// <summary>
    /// Maps value linearly from the range from1..to1 onto from2..to2, unclamped.
    /// </summary>
    public static float Remap(float value, float from1, float to1, float from2, float to2)
    {
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }

    /// <summary>
    /// The cubic Bézier through p0..p3 at t, unclamped.
    /// </summary>
    public static float easeBezier(float p0, float p1, float p2, float p3, float t)
    {
        float u = 1 - t;
        return u * u * u * p0 + 3 * u * u * t * p1 + 3 * u * t * t * p2 + t * t * t * p3;
    }
}
