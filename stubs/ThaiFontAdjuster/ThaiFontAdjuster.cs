// Replacement for the outside ThaiFontAdjuster class, which no package registry serves; written
// from its callers and from the layout of Thai fonts that carry shifted mark glyphs in the Private
// Use Area (U+F700-U+F71A) instead of positioning marks themselves.

/// <summary>
/// Swaps Thai marks that would collide with a tall consonant, with each other or with a descender
/// for the font's shifted glyphs. Text with no Thai comes back unchanged.
/// </summary>
public static class ThaiFontAdjuster
{
    public static string Adjust(string text)
    {
        char[] result = text.ToCharArray();
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            int baseIndex = i - 1;
            while (baseIndex >= 0 && (IsUpperVowel(text[baseIndex]) || IsToneMark(text[baseIndex]) || IsLowerVowel(text[baseIndex])))
            {
                baseIndex--;
            }
            if (baseIndex < 0 || !IsConsonant(text[baseIndex]))
            {
                continue;
            }

            char consonant = text[baseIndex];
            bool tall = consonant == '\u0E1B' || consonant == '\u0E1D' || consonant == '\u0E1F' || consonant == '\u0E2C';
            if (IsUpperVowel(c) && tall)
            {
                result[i] = Left(c);
            }
            else if (IsToneMark(c))
            {
                bool upperVowelBelow = false;
                for (int j = baseIndex + 1; j < i; j++) upperVowelBelow |= IsUpperVowel(text[j]);
                bool saraAmFollows = i + 1 < text.Length && text[i + 1] == '\u0E33';
                if (tall) result[i] = upperVowelBelow || saraAmFollows ? Left(c) : (char)(c - 0x0E48 + 0xF705);
                else if (!upperVowelBelow && !saraAmFollows) result[i] = (char)(c - 0x0E48 + 0xF70A);
            }
            else if (IsLowerVowel(c))
            {
                if (consonant == '\u0E0E' || consonant == '\u0E0F') result[i] = (char)(c - 0x0E38 + 0xF718);
                else if (consonant == '\u0E0D') result[baseIndex] = '\uF70F';
                else if (consonant == '\u0E10') result[baseIndex] = '\uF700';
            }
        }
        return new string(result);
    }

    private static bool IsConsonant(char c) => c >= '\u0E01' && c <= '\u0E2E';

    private static bool IsUpperVowel(char c) => c == '\u0E31' || (c >= '\u0E34' && c <= '\u0E37') || c == '\u0E47' || c == '\u0E4D';

    private static bool IsToneMark(char c) => c >= '\u0E48' && c <= '\u0E4C';

    private static bool IsLowerVowel(char c) => c >= '\u0E38' && c <= '\u0E3A';

    /// <summary>The glyph shifted left, clear of a tall consonant's stem.</summary>
    private static char Left(char c)
    {
        switch (c)
        {
            case '\u0E31': return '\uF710';
            case '\u0E47': return '\uF712';
            case '\u0E4D': return '\uF711';
        }
        return IsToneMark(c) ? (char)(c - 0x0E48 + 0xF713) : (char)(c - 0x0E34 + 0xF701);
    }
}
