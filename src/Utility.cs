/*
 * Static helpers for inclusive random ints, Unix time, seeded shuffling and color hex text.
 */
using System;
using UnityEngine;

public static class Utility
{
    public static int GetRandomRangeInt(int _min, int _max)
    {
        // Range with ints excludes its max, so the +1 makes (1, 6) yield 1 through 6.
        return UnityEngine.Random.Range(_min, _max + 1);
    }

    public static double ConvertToUnixTimestamp(DateTime _date)
    {
        return (_date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }

    public static int[] ShuffleArray(int[] _array, int _seed)
    {
        System.Random random = new System.Random(_seed);
        // Fisher-Yates in place: the given array itself is reordered, and a given seed always
        // gives the same order.
        for (int i = _array.Length - 1; i > 0; i--)
        {
            int j = random.Next(i + 1);
            (_array[i], _array[j]) = (_array[j], _array[i]);
        }
        return _array;
    }

    public static string ToRGBHex(this Color _color)
    {
        return "#" + ToHex(_color.r) + ToHex(_color.g) + ToHex(_color.b);
    }

    static string ToHex(float _value)
    {
        // Clamps to 0..1 and rounds to nearest, so 0.5 gives 127.5 + 0.5 = 128, written 80.
        return ((int)(Mathf.Clamp(_value, 0f, 1f) * 255f + 0.5f)).ToString("X2");
    }
}
