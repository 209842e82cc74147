using System;

/// <summary>
/// The game's short form of big numbers: whole numbers with group separators below a million,
/// then three significant digits and a suffix per thousand (K, M, B, T, then aa, ab, ...).
/// </summary>
public static class DoubleToText
{
    static readonly string[] Suffixes = { "", "K", "M", "B", "T" };

    public static string CheckNumber(double value)
    {
        if (Math.Abs(value) < 1000000)
        {
            return string.Format("{0:#,###0}", Math.Floor(value));
        }
        int group = 0;
        while (Math.Abs(value) >= 1000)
        {
            value /= 1000;
            group++;
        }
        return string.Format("{0:0.##}", Math.Floor(value * 100) / 100) + Suffix(group);
    }

    static string Suffix(int group)
    {
        if (group < Suffixes.Length)
        {
            return Suffixes[group];
        }
        group -= Suffixes.Length;
        return "" + (char)('a' + group / 26) + (char)('a' + group % 26);
    }
}
