/*
 * Declares two named values, Flach as 0 and Baum as 1.
 */
namespace SyncIt.Klassen
{
  public enum Ansicht
  {
    Flach,
    Baum
  }
}
