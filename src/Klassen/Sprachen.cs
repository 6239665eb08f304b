/*
 * Declares two values, Deutsch as 0 and English as 1.
 */
namespace SyncIt.Klassen
{
  public enum Sprachen
  {
    Deutsch,
    English
  }
}
