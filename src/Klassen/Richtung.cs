/*
 * Declares two values; QuelleInZiel is 0, so unset fields default to it.
 */
namespace SyncIt.Klassen
{
  public enum Richtung
  {
    QuelleInZiel,
    ZielInQuelle
  }
}
