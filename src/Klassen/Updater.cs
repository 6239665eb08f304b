/*
 * Checks a download server for a newer program version and offers the update. SchauMalNach calls
 * VersionsCheck, which downloads the server's version number and release notes through
 * WebclientErzeugen. It compares that number with Version.VersionsnummerZahl and reports download
 * errors in VersionsInfo. SchauMalNach then shows the error, opens FormUpdateInfo for a newer
 * version, or, unless silent, reports that none exists.
 */
using SyncIt.Formulare;
using System;
using System.Net;
using System.Windows.Forms;

namespace SyncIt.Klassen
{
    public static class Updater
    {
        public static string Adresse { get { return "http://vendor.example/download/syncit/"; } }

        /// <summary>
        /// Returns true only when a newer version was found and the update dialog closed with OK.
        /// Errors always show a message, even when silent.
        /// </summary>
        public static bool SchauMalNach(Settings einstellungen, Texte texte, bool silent = false)
        {
            try
            {
                VersionsInfo vi = VersionsCheck(einstellungen);

                if (vi.Fehler)
                {
                    MessageBox.Show(vi.FehlerText, " Sync.It", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                if (vi.NeueVersion)
                {
                    FormUpdateInfo info = new(vi, einstellungen, texte);
                    info.ShowDialog();
                    return info.DialogResult == DialogResult.OK;
                }
                else if (!silent)
                {
                    MessageBox.Show(texte.KeineNeueVersion, " Sync.It", MessageBoxButtons.OK);
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, " Sync.It", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false;
        }

        public static VersionsInfo VersionsCheck(Settings einstellungen)
        {
            int version = Version.VersionsnummerZahl;
            string versionserver;
            string neuheiten;

            try
            {
                using WebClient webClient = WebclientErzeugen(einstellungen);
                versionserver = webClient.DownloadString(Adresse + "SyncIt.Version.html");
                // The German notes are always fetched, then replaced by the English ones when the
                // language is English.
                neuheiten = webClient.DownloadString(Adresse + "SyncIt.Neuheiten.de.html");

                if (einstellungen.Sprache == Sprachen.English)
                {
                    neuheiten = webClient.DownloadString(Adresse + "SyncIt.Neuheiten.en.html");
                }
            }
            catch (Exception ex)
            {
                return new VersionsInfo { FehlerText = ex.Message, Fehler = true };
            }

            // Runs outside the try, so a non-numeric server answer throws FormatException to the
            // caller, where SchauMalNach catches it and shows the message. A server number of 2503
            // against an installed 2502 sets NeueVersion.
            int versionserverNummer = Convert.ToInt32(versionserver);

            return new VersionsInfo
            {
                NeueVersion = versionserverNummer > version,
                VersionProgramm = version.ToString(),
                VersionServer = versionserver,
                Neuheiten = neuheiten
            };
        }

        /// <summary>
        /// Uses the system proxy with the logged-on user's default credentials.
        /// </summary>
        public static WebClient WebclientErzeugen(Settings einstellungen)
        {
            var proxy = WebRequest.GetSystemWebProxy();
            proxy.Credentials = CredentialCache.DefaultCredentials;
            return new WebClient { Proxy = proxy, UseDefaultCredentials = true };
        }
    }
}
