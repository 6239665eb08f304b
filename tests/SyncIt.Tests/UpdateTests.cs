/*
 * Runs the update server script at stubs/update-server with python3 on a free local port and
 * points http_proxy at it. Each test offers files from its own folder to drive
 * Updater.VersionsCheck and the update dialogs. The program reports version 2502 in these checks,
 * so offering 2503 counts as new. Download tests also place files next to the executable and
 * delete them in finally blocks, because Dispose only cleans the server folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using SyncIt.Formulare;
using SyncIt.Klassen;
using Xunit;

namespace SyncIt.Tests
{
    /// <summary>
    /// The update check and download against stubs/update-server, which the program reaches through
    /// http_proxy as it would reach the maker's server.
    /// </summary>
    public class UpdateTests : IDisposable
    {
        /// <summary>
        /// Computed once for the class: binding to port 0 lets the system pick a free port, which
        /// is read and then released so the server can take it.
        /// </summary>
        private static readonly int port = FreierPort();
        private readonly string ordner = Path.Combine(Path.GetTempPath(), "syncit-server-" + Guid.NewGuid().ToString("N"));
        private Process server;

        public UpdateTests()
        {
            // Each test instance sets http_proxy and gets its own served folder.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
            Directory.CreateDirectory(ordner);
        }

        private static int FreierPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var frei = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return frei;
        }

        internal static string Projekt
        {
            get
            {
                var pfad = Ui.ExeOrdner;
                while (!File.Exists(Path.Combine(pfad, "SyncIt.csproj"))) pfad = Path.GetDirectoryName(pfad);
                return pfad;
            }
        }

        private void Starten()
        {
            server = Process.Start(new ProcessStartInfo("python3", $"\"{Projekt}/stubs/update-server\" {port} \"{ordner}\"") { UseShellExecute = false });
            // The condition is true once a TCP connection to the port succeeds and false while it
            // is refused.
            Ui.Warte(() =>
            {
                try { using var client = new TcpClient("127.0.0.1", port); return true; }
                catch (SocketException) { return false; }
            });
        }

        private void Anbieten(string name, string inhalt) => File.WriteAllText(Path.Combine(ordner, name), inhalt);

        /// <summary>
        /// Serves the version text and the news in both languages.
        /// </summary>
        private void Neuheiten(string version)
        {
            Anbieten("SyncIt.Version.html", version);
            Anbieten("SyncIt.Neuheiten.de.html", "<p>Neu</p>");
            Anbieten("SyncIt.Neuheiten.en.html", "<p>New</p>");
        }

        public void Dispose()
        {
            // Some tests kill the server themselves, so only a running process is killed here.
            if (server != null && !server.HasExited)
            {
                server.Kill();
                server.WaitForExit();
            }
            Directory.Delete(ordner, true);
        }

        [Fact]
        public void NeuereVersionBringtDieNeuheitenDerSprache()
        {
            Neuheiten("2503");
            Starten();

            var info = Updater.VersionsCheck(new Settings { Sprache = Sprachen.English });

            // English settings get the English news, and default settings get the German news.
            Assert.Equal((false, true, "2503", "2502", "<p>New</p>"), (info.Fehler, info.NeueVersion, info.VersionServer, info.VersionProgramm, info.Neuheiten));
            Assert.Equal("<p>Neu</p>", Updater.VersionsCheck(new Settings()).Neuheiten);
        }

        [Fact]
        public void GleicheVersionIstKeineNeue()
        {
            // The same version as the program's own is not new.
            Neuheiten("2502");
            Starten();

            var info = Updater.VersionsCheck(new Settings());

            Assert.False(info.Fehler);
            Assert.False(info.NeueVersion);
        }

        [Fact]
        public void FehlendeDateiOderKeinServerGibtFehlerMitText()
        {
            // Only the version file is served, so fetching the news gets 404; killing the server
            // afterwards shows that a connection failure also fills FehlerText.
            Anbieten("SyncIt.Version.html", "2503");
            Starten();

            var info = Updater.VersionsCheck(new Settings());
            Assert.True(info.Fehler);
            Assert.Contains("404", info.FehlerText);

            server.Kill();
            server.WaitForExit();
            info = Updater.VersionsCheck(new Settings());
            Assert.True(info.Fehler);
            Assert.False(string.IsNullOrEmpty(info.FehlerText));
        }

        [Fact]
        public void AutoUpdatePrueftBeimStart()
        {
            Neuheiten("2503");
            Starten();
            // AutoUpdate in the saved file makes FormMain check on start and show FormUpdateInfo,
            // which is cancelled after its label is read.
            Umgebung.Speichern(new Settings { AutoUpdate = true });
            string versionen = null;
            try
            {
                Ui.Lauf(() =>
                {
                    Ui.Antworte<FormUpdateInfo>(update =>
                    {
                        versionen = Ui.Feld<Label>(update, "labelVersionen").Text;
                        Ui.Feld<Knopf>(update, "knopfAbbruch").PerformClick();
                    });
                    Assert.NotNull(Umgebung.Starten());
                });
            }
            finally
            {
                File.Delete(Ui.XmlDatei);
            }

            Assert.Equal("Version 2503 ist verfügbar, Version 2502 ist installiert", versionen);
        }

        [Fact]
        public void DownloadUndInstallierenHoltDieVierDateienUndStartetDenUpdater()
        {
            Neuheiten("2503");
            // Compiles the updater script with mcs into the served folder, so the download also
            // fetches an Updater.exe.
            var updater = Process.Start(new ProcessStartInfo("mcs", $"-out:\"{ordner}/Updater.exe\" \"{Projekt}/stubs/Updater.cs\"") { UseShellExecute = false });
            updater.WaitForExit();
            foreach (var name in new[] { "SyncIt.exe", "SyncIt.de.mht", "SyncIt.en.mht" }) Anbieten(name, "neu " + name);
            Starten();
            var exe = Ui.ExeOrdner;
            // The files expected in the executable folder: the new exe and help files ending in
            // .new, Updater.exe under its own name, and a copy of the running SyncIt.exe named
            // with the version text the info dialog shows.
            var gelandet = new[] { "SyncIt.exe.new", "Updater.exe", "SyncIt.de.mht.new", "SyncIt.en.mht.new", "Version 2025.02 - SyncIt.exe" }.Select(n => Path.Combine(exe, n)).ToArray();
            string versionen = null;
            try
            {
                Ui.Lauf(() =>
                {
                    // The dialogs open nested: info, then the update check, the update dialog, and
                    // the download; each callback is set up before the click that opens its
                    // dialog.
                    var form = Umgebung.Starten();
                    Ui.Antworte<FormInfo>(info =>
                    {
                        Ui.Antworte<FormUpdateInfo>(update =>
                        {
                            versionen = Ui.Feld<Label>(update, "labelVersionen").Text;
                            Ui.Antworte<FormDownload>(download =>
                            {
                                var start = Ui.Feld<Knopf>(download, "knopfStart");
                                Ui.Warte(() => start.Enabled);
                                start.PerformClick();
                            });
                            Ui.Feld<Knopf>(update, "knopfInstallieren").PerformClick();
                        });
                        Ui.Feld<Knopf>(info, "knopfPruefen").PerformClick();
                        info.Close();
                    });
                    Ui.Feld<Knopf>(form, "knopfInfo").PerformClick();
                });

                Assert.Equal("Version 2503 ist verfügbar, Version 2502 ist installiert", versionen);
                Assert.Equal("neu SyncIt.exe", File.ReadAllText(gelandet[0]));
                Assert.Equal(File.ReadAllBytes(Path.Combine(ordner, "Updater.exe")), File.ReadAllBytes(gelandet[1]));
                Assert.Equal("neu SyncIt.en.mht", File.ReadAllText(gelandet[3]));
                // Updater.exe is written directly, not as .new.
                Assert.False(File.Exists(gelandet[1] + ".new"));
                Assert.Equal(File.ReadAllBytes(typeof(FormMain).Assembly.Location), File.ReadAllBytes(gelandet[4]));
            }
            finally
            {
                foreach (var datei in gelandet) File.Delete(datei);
            }
        }

        [Fact]
        public void FehlgeschlagenerDownloadBehaeltDenUpdaterUndStartetNichts()
        {
            Neuheiten("2503");
            // Updater.exe is not offered this time, so its download gets 404.
            foreach (var name in new[] { "SyncIt.exe", "SyncIt.de.mht", "SyncIt.en.mht" }) Anbieten(name, "neu " + name);
            Starten();
            var exe = Ui.ExeOrdner;
            var updater = Path.Combine(exe, "Updater.exe");
            // An existing Updater.exe that the failed download must leave untouched.
            File.WriteAllText(updater, "alt");
            bool startbereit = true;
            Func<string> meldung = null;
            try
            {
                Ui.Lauf(() =>
                {
                    var update = new FormUpdateInfo(Updater.VersionsCheck(new Settings()), new Settings(), new Texte(Sprachen.Deutsch));
                    update.Show();
                    meldung = Ui.MessageBoxAntworten(DialogResult.OK);
                    Ui.Antworte<FormDownload>(download =>
                    {
                        var start = Ui.Feld<Knopf>(download, "knopfStart");
                        // Stops when the download dialog is hidden or its start button is enabled;
                        // after the failure the button must still be disabled.
                        Ui.Warte(() => !download.Visible || start.Enabled);
                        startbereit = start.Enabled;
                        download.Close();
                    });
                    Ui.Feld<Knopf>(update, "knopfInstallieren").PerformClick();
                    // The update dialog closes with Cancel after the failure, and the message box
                    // text carries the 404.
                    Assert.Equal(DialogResult.Cancel, update.DialogResult);
                });

                Assert.False(startbereit);
                Assert.Contains("404", meldung());
                Assert.Equal("alt", File.ReadAllText(updater));
            }
            finally
            {
                // Removes everything the run may have placed next to the executable, whatever the
                // outcome.
                foreach (var datei in new[] { "Updater.exe", "Updater.exe.new", "SyncIt.exe.new", "Version 2025.02 - SyncIt.exe" }) File.Delete(Path.Combine(exe, datei));
            }
        }
    }
}
