namespace Rennorex.Schluesselverwaltung.Extern.Abfragen
{
    // SKastenwindow.xaml.cs names this namespace in a using; none of its types is used there.
}
