/*
 * Holds the program version as display text, as the integer that Updater.VersionsCheck compares
 * with the server's number, and as a date text.
 */
namespace SyncIt.Klassen
{
    public static class Version
    {
        public static string Versionsnummer { get { return "2025.02"; } }

        /// <summary>
        /// Only a larger server number counts as new.
        /// </summary>
        public static int VersionsnummerZahl { get { return 2502; } }

        public static string Versionsdatum { get { return "04. Februar 2025"; } }
    }
}
