/*
 * Converts XOR-encoded strings back to plain text. SERT XORs every character with one integer.
 * XorEncode and XorDecode XOR each character with a repeating key, so they are identical and
 * applying either twice restores the input.
 */
using System.Text;


/// <summary>
/// Module1 holds helpers that turn encoded strings back into their plain text.
/// </summary>
internal class Module1
{
    public static string SERT(string e, int n)
    {
        // SERT returns null unless its caller is in this same assembly.
        if (System.Reflection.Assembly.GetExecutingAssembly().FullName != System.Reflection.Assembly.GetCallingAssembly().FullName)
        {
            return null;
        }

        StringBuilder s = new StringBuilder();
        string x = e;
        int rb = 0;
        while (rb < x.Length)
        {
            char rc = x[rb];
            // The XOR gives an int, and the cast keeps only its low 16 bits, so higher bits of n
            // have no effect.
            s.Append((char)(rc ^ n));
            rb = rb + 1;
        }

        return s.ToString();
    }

    public static string XorEncode(string text, string key)
    {
        StringBuilder result = new StringBuilder();
        int n = 0;
        while (n < text.Length)
        {
            // The key repeats over the text: with a 3-character key, position 4 uses key[1]. An
            // empty key throws DivideByZeroException unless the text is also empty.
            result.Append((char)(text[n] ^ key[n % key.Length]));
            n = n + 1;
        }

        return result.ToString();
    }

    public static string XorDecode(string text, string key)
    {
        StringBuilder result = new StringBuilder();
        int n = 0;
        while (n < text.Length)
        {
            result.Append((char)(text[n] ^ key[n % key.Length]));
            n = n + 1;
        }

        return result.ToString();
    }
}
