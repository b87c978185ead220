namespace Rennorex.Schluesselverwaltung.BusinessLayer.Aktionen
{
    // BusinessAusgaben names this namespace in a using; none of its types survive in this part.
}
