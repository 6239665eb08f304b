/*
 * Scrambles and restores a string by swapping characters between two fixed tables. Verschluessele
 * maps a character found in the first table to the one at the same index in the second, and
 * Entschluessele does the reverse; null or empty input gives an empty string.
 */
using System.Text;

namespace SyncIt.Klassen
{
    public class Passwort
    {
        /// <summary>
        /// Entschluessele can only restore the input if both tables keep the same length and hold
        /// each character once.
        /// </summary>
        private const string ConstEasy1 = "abcdefghijklmnopqrstuvwxyz 0123456789.-+ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private const string ConstEasy2 = "5aJbc4dhyMiOZjYklzAmPnX-opq.rQRuLvDxFwNeI W0K1s2E3t6G789BCHST+UgVf";

        public static string Verschluessele(string quelle)
        {
            if (string.IsNullOrEmpty(quelle))
            {
                return string.Empty;
            }

            StringBuilder encrypted = new();

            foreach (char c in quelle)
            {
                // Characters absent from the table, such as umlauts, are copied unchanged.
                encrypted.Append(ConstEasy1.IndexOf(c) != -1 ? ConstEasy2[ConstEasy1.IndexOf(c)] : c);
            }

            return encrypted.ToString();
        }

        public static string Entschluessele(string quelle)
        {
            if (string.IsNullOrEmpty(quelle))
            {
                return string.Empty;
            }

            StringBuilder decrypted = new();

            foreach (char c in quelle)
            {
                decrypted.Append(ConstEasy2.IndexOf(c) != -1 ? ConstEasy1[ConstEasy2.IndexOf(c)] : c);
            }

            return decrypted.ToString();
        }
    }
}
