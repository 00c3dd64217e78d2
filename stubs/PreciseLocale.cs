// Stand-in for the PreciseLocale native plugin: the device's region code, here taken from the current culture.
using System.Globalization;

public static class PreciseLocale
{
    public static string GetRegion()
    {
        string name = CultureInfo.CurrentCulture.Name;
        int dash = name.LastIndexOf('-');
        return dash < 0 ? "" : name.Substring(dash + 1);
    }
}
