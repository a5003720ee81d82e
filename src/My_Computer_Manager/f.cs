// Stand-in: the published build keeps its hidden strings in a table that is not in these sources.
// dn decodes nothing; it gives back the number's own digits, so the provider's name is non-empty
// and differs from any other provider's.
internal static class f
{
    internal static string dn(int number)
    {
        return number.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
