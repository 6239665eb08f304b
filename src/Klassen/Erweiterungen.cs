using System.Collections.Generic;
using System.Linq;

namespace SyncIt.Klassen
{
    public static class Erweiterungen
    {
        /// <summary>
        /// One entry a line, each behind a tab: "\tobj\r\n\tpdb".
        /// </summary>
        public static string AlsZeilenString(this List<string> liste)
        {
            return liste == null ? string.Empty : string.Join("\r\n", liste.Select(eintrag => "\t" + eintrag));
        }

        public static string AlsKommaString(this List<string> liste)
        {
            return liste == null ? string.Empty : string.Join(",", liste);
        }

        /// <summary>
        /// The reverse of AlsKommaString: " Obj, pdb,," gives "obj" and "pdb".
        /// </summary>
        public static List<string> AlsListe(this string text)
        {
            return (text ?? string.Empty).Split(',').Select(eintrag => eintrag.Trim().ToLower())
                .Where(eintrag => eintrag.Length > 0).ToList();
        }
    }
}
