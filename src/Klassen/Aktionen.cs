/*
 * Declares sixteen named values numbered 0 to 15 in declaration order; DateiErzeugt, as 0, is the
 * default.
 */
namespace SyncIt.Klassen
{
  public enum Aktionen
  {
    DateiErzeugt,
    DateiKopiert,
    DateiGeloescht,
    OrdnerErzeugt,
    OrdnerGeloescht,
    FehlerDateiErzeugen,
    FehlerDateiKopieren,
    FehlerDateiLoeschen,
    FehlerOrdnerErzeugen,
    FehlerOrdnerLoeschen,
    FehlerOrdnerZugriff,
    FehlerDateiZugriff,
    DateiTouch,
    FehlerDateiTouch,
    Abbruch,
    Nop
  }

}
