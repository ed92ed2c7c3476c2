// Headless stand-in for the FractalNoise helper: hybrid multifractal over deterministic 2D gradient noise.
using System;

public class FractalNoise
{
    readonly float lacunarity;
    readonly float octaves;
    readonly float[] exponents;

    public FractalNoise(float inH, float inLacunarity, float inOctaves)
    {
        lacunarity = inLacunarity;
        octaves = inOctaves;
        exponents = new float[(int)inOctaves + 1];
        float frequency = 1f;
        for (int i = 0; i < exponents.Length; i++)
        {
            exponents[i] = (float)Math.Pow(frequency, -inH);
            frequency *= lacunarity;
        }
    }

    public float HybridMultifractal(float x, float y, float offset)
    {
        float result = (Noise(x, y) + offset) * exponents[0];
        float weight = result;
        x *= lacunarity;
        y *= lacunarity;
        int i = 1;
        for (; i < (int)octaves; i++)
        {
            if (weight > 1f) weight = 1f;
            float signal = (Noise(x, y) + offset) * exponents[i];
            result += weight * signal;
            weight *= signal;
            x *= lacunarity;
            y *= lacunarity;
        }
        float remainder = octaves - (int)octaves;
        if (remainder > 0f) result += remainder * Noise(x, y) * exponents[i];
        return result;
    }

    static float Noise(float x, float y)
    {
        int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
        float fx = x - x0, fy = y - y0;
        float u = Fade(fx), v = Fade(fy);
        float a = Lerp(u, Grad(x0, y0, fx, fy), Grad(x0 + 1, y0, fx - 1, fy));
        float b = Lerp(u, Grad(x0, y0 + 1, fx, fy - 1), Grad(x0 + 1, y0 + 1, fx - 1, fy - 1));
        return Lerp(v, a, b);
    }

    static float Fade(float t) { return t * t * t * (t * (t * 6 - 15) + 10); }

    static float Lerp(float t, float a, float b) { return a + t * (b - a); }

    static float Grad(int ix, int iy, float dx, float dy)
    {
        uint h = (uint)ix * 0x8da6b343u ^ (uint)iy * 0xd8163841u;
        h ^= h >> 13;
        h *= 0x5bd1e995u;
        h ^= h >> 15;
        double angle = (h & 0xffff) / 65536.0 * 2 * Math.PI;
        return (float)(Math.Cos(angle) * dx + Math.Sin(angle) * dy);
    }
}
