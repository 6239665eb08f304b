/*
 * Declares four values numbered 0 to 3; ÜberschussLoeschen is the default.
 */
namespace SyncIt.Klassen
{
  public enum Synchronisierungsart
  {
    ÜberschussLoeschen,
    ZielInQuelleKopieren,
    Ignorieren,
    Touch
  }
}
