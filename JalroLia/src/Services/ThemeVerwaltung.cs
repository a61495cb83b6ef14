using System.Windows;

namespace JalroLia.Services;

/// <summary>Wechselt das Farbschema zur Laufzeit, indem der letzte MergedDictionaries-Eintrag der App ersetzt wird.</summary>
public static class ThemeVerwaltung
{
    public static bool IstDunkel { get; private set; }

    public static void Anwenden(bool dunkel)
    {
        var mergedDicts = Application.Current.Resources.MergedDictionaries;
        var uri = new Uri(dunkel ? "Themes/Farben.Dunkel.xaml" : "Themes/Farben.Hell.xaml", UriKind.Relative);
        mergedDicts[^1] = new ResourceDictionary { Source = uri };
        IstDunkel = dunkel;
    }
}
