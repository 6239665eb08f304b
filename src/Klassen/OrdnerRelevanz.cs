/*
 * Declares two values; Alle is 0, the default of an unset field.
 */
namespace SyncIt.Klassen
{
  public enum OrdnerRelevanz
  {
    Alle,
    Auswahl
  }


}
