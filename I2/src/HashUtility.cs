/// <summary>
/// Computes a 32-bit FNV-1a hash of the string's UTF-16 chars; null yields zero, and the arithmetic
/// wraps on overflow.
/// </summary>
internal sealed class HashUtility
{
    internal static uint ComputeStringHash(string s)
    {
        uint num = 0U;
        if (s != null)
        {
            num = 2166136261U;
            for (int i = 0; i < s.Length; i++)
            {
                num = ((uint)s[i] ^ num) * 16777619U;
            }
        }
        return num;
    }
}
