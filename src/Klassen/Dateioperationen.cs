/*
 * Carries out single sync actions: it copies a source file's write time onto its target, deletes
 * files and whole folder trees, and creates folders. Each action fills an AktionInfo with its
 * result, dates, sizes and error text, and increments counters in the shared Anzahl.
 * DateiTatschen, DateiLoeschen and OrdnerLoeschen check the job's Vorschau flag; when it is set
 * they leave the disk untouched but still record the action. Every action logs through
 * Protokolliere, which appends HTML table rows to the job's Protokoll builder, and formats values
 * with Stempel and Groesse. Vergleichen uses write times, the job's tolerance and a one-hour
 * daylight allowance to decide whether a source file counts as newer than its target.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace SyncIt.Klassen
{
    public static class Dateioperationen
    {
        /// <summary>
        /// Copies the source file's last write time onto the target so the pair compares as equal
        /// without copying content. Dates and sizes are stored on info before the try, so a failed
        /// touch still reports both sides. Success sets DateiTouch and increments Touched; any
        /// exception sets FehlerDateiTouch and the message, and increments Fehler.
        /// </summary>
        public static void DateiTatschen(AktionInfo info, Anzahl ergebnisAnzahl)
        {
            FileInfo qInfo = new(info.Quelle);
            FileInfo zInfo = new(info.Ziel);
            DateTime qDatum = qInfo.LastWriteTime;
            // The target's time is read before it is changed, so Zieldatum keeps the old target
            // time for the report and the log.
            string zieldatum = Stempel(zInfo.LastWriteTime);
            string quelldatum = Stempel(qDatum);
            info.Quelldatum = quelldatum;
            info.Zieldatum = zieldatum;
            info.Quellgroesse = Groesse(info.Quelle);
            info.Zielgroesse = Groesse(info.Ziel);
            try
            {
                // In preview the disk and the log are left alone, but the action is still marked
                // as executed and counted as touched.
                if (!info.Job.Vorschau)
                {
                    bool isReadOnly = zInfo.IsReadOnly;
                    bool isHidden = zInfo.Attributes.HasFlag(FileAttributes.Hidden);

                    // Ist die Zieldatei readonly oder hidden so müssen diese Attribute
                    // zeitweilig entfernt werden, um ein Touch zu ermöglichen
                    if (isReadOnly)
                        zInfo.IsReadOnly = false;
                    // Only Hidden is cleared; other attributes such as System or Archive stay.
                    if (isHidden)
                        File.SetAttributes(info.Ziel, File.GetAttributes(info.Ziel) & ~FileAttributes.Hidden);

                    // The attributes are put back even when setting the time fails.
                    try
                    {
                        File.SetLastWriteTime(info.Ziel, qDatum);
                    }
                    finally
                    {
                        if (isReadOnly)
                            zInfo.IsReadOnly = true;
                        if (isHidden)
                            File.SetAttributes(info.Ziel, File.GetAttributes(info.Ziel) | FileAttributes.Hidden);
                    }

                    Protokolliere(info.Job, true, info.Job.Texte.Touched,
                        quelldatum, info.Job.Texte.Ziel, info.Ziel, zieldatum);
                }

                info.Aktion = Aktionen.DateiTouch;
                info.Ausgefuehrt = true;
                ergebnisAnzahl.Touched++;
            }
            catch (Exception e)
            {
                // A failure while restoring the attributes also lands here, after the time may
                // already have been set.
                Protokolliere(info.Job, false, info.Job.Texte.Touch,
                    quelldatum, info.Job.Texte.Ziel, info.Ziel, zieldatum);
                info.Aktion = Aktionen.FehlerDateiTouch;
                info.Fehler = e.Message;
                info.Ausgefuehrt = false;
                ergebnisAnzahl.Fehler++;
            }
        }

        /// <summary>
        /// Deletes the file at aktion.Quelle; OrdnerLoeschen passes each file with Quelle and Ziel
        /// set to the same path. The deleted file's size goes into Zielgroesse and the source size
        /// column shows "-".
        /// </summary>
        public static void DateiLoeschen(AktionInfo aktion, Anzahl ergebnisAnzahl)
        {
            // This is read outside the try, so an exception here reaches the caller instead of
            // becoming an error entry; the catch block reuses the value.
            string quellDatum = Stempel(File.GetLastWriteTime(aktion.Quelle));
            try
            {
                aktion.Zielgroesse = Groesse(aktion.Quelle);
                aktion.Quelldatum = quellDatum;
                aktion.Quellgroesse = "-";
                FileInfo qInfo = new(aktion.Quelle);
                if (!aktion.Job.Vorschau)
                {
                    // Clearing read-only first lets File.Delete remove files that carry that
                    // attribute.
                    qInfo.IsReadOnly = false;
                    File.Delete(aktion.Quelle);
                    Protokolliere(aktion.Job, true, aktion.Job.Texte.Geloescht, string.Empty,
                        aktion.Job.Texte.Ziel, aktion.Quelle, quellDatum);
                }
                aktion.Aktion = Aktionen.DateiGeloescht;
                aktion.Ausgefuehrt = true;
                ergebnisAnzahl.Geloescht++;
            }
            catch (Exception e)
            {
                // On failure the exception message takes the path column of the log row.
                Protokolliere(aktion.Job, false, aktion.Job.Texte.NichtGeloescht, string.Empty,
                    aktion.Job.Texte.Ziel, e.Message, quellDatum);
                aktion.Aktion = Aktionen.FehlerDateiLoeschen;
                aktion.Quelldatum = quellDatum;
                aktion.Fehler = e.Message;
                aktion.Ausgefuehrt = false;
                ergebnisAnzahl.Fehler++;
            }
        }

        /// <summary>
        /// Deletes the folder at ursprungsAktion.Ziel bottom-up: first its files through
        /// DateiLoeschen, then each subfolder by recursion, then the folder itself. The result is
        /// one flat list: an entry per file, all nested entries, and this folder's entry last.
        /// Every deleted file and every removed folder adds one to Geloescht.
        /// </summary>
        public static List<AktionInfo> OrdnerLoeschen(AktionInfo ursprungsAktion, Anzahl ergebnisAnzahl)
        {
            List<AktionInfo> loeschungen = new();
            string ordner = ursprungsAktion.Ziel;
            Job job = ursprungsAktion.Job;
            try
            {
                // Die Dateien löschen
                foreach (string datei in Directory.EnumerateFiles(ordner))
                {
                    AktionInfo aktion = new()
                    {
                        Quelle = datei,
                        Ziel = datei,
                        Job = job,
                        Richtung = job.Richtung
                    };
                    // DateiLoeschen catches its own errors, so one undeletable file does not stop
                    // the loop, but the file keeps the folder non-empty and the later
                    // Directory.Delete throws.
                    DateiLoeschen(aktion, ergebnisAnzahl);
                    loeschungen.Add(aktion);
                }

                // Enthält der Ordner noch Unterordner, so erfolgt der Aufruf rekursiv
                foreach (string unterOrdner in Directory.EnumerateDirectories(ordner))
                {
                    AktionInfo aktion = new()
                    {
                        Ziel = unterOrdner,
                        Quelle = unterOrdner,
                        Job = job
                    };
                    // Nested failures are caught inside the recursive call. A subfolder that stays
                    // behind makes this folder's non-recursive delete throw, so the error surfaces
                    // again at each level up.
                    loeschungen.AddRange(OrdnerLoeschen(aktion, ergebnisAnzahl));
                }

                // Den Ordner löschen; its creation time is read while it still exists.
                string erzeugung = Stempel(Directory.GetCreationTime(ordner));
                if (!job.Vorschau)
                {
                    // With recursive set to false the folder must be empty, which the two loops
                    // above ensure when every deletion succeeded.
                    Directory.Delete(ordner, false);
                    Protokolliere(job, true, job.Texte.Geloescht, string.Empty,
                        job.Texte.Ziel, ordner, erzeugung);
                }

                // In preview nothing is removed and the folder entry is marked as not executed.
                ursprungsAktion.Ausgefuehrt = !job.Vorschau;
                ursprungsAktion.Aktion = Aktionen.OrdnerGeloescht;
                ursprungsAktion.Quelldatum = erzeugung;
                ursprungsAktion.Zieldatum = ursprungsAktion.Quelldatum;
                ursprungsAktion.Quellgroesse = "-";
                ursprungsAktion.Zielgroesse = "-";
                loeschungen.Add(ursprungsAktion);
                ergebnisAnzahl.Geloescht++;
            }
            catch (Exception e)
            {
                // Any exception ends work on this folder: files and subfolders not yet reached
                // stay in place, ursprungsAktion is not added to the list, and a separate
                // FehlerOrdnerLoeschen entry is added instead. The folder path fills the
                // source-date column and the message fills the path column.
                Protokolliere(job, false, job.Texte.NichtGeloescht, ordner,
                                job.Texte.Ziel, e.Message, string.Empty);
                loeschungen.Add(new AktionInfo
                {
                    Aktion = Aktionen.FehlerOrdnerLoeschen,
                    Ziel = ordner,
                    Quelle = ordner,
                    Fehler = e.Message,
                    Job = job,
                    Richtung = job.Richtung,
                    Ausgefuehrt = false
                });
                ursprungsAktion.Ausgefuehrt = false;
                ursprungsAktion.Fehler = e.Message;
                ergebnisAnzahl.Fehler++;
            }
            return loeschungen;
        }

        /// <summary>
        /// Creates aktion.Ziel when it does not exist, taking the source folder's creation time for
        /// Quelldatum and the current time for Zieldatum. If the folder already exists, the action,
        /// the counters and the log are left unchanged.
        /// </summary>
        public static void OrdnerErzeugen(AktionInfo aktion, Anzahl ergebnisAnzahl)
        {
            // This is read outside the try, so an exception here reaches the caller rather than
            // becoming FehlerOrdnerErzeugen.
            string erzeugtString = Stempel(new DirectoryInfo(aktion.Quelle).CreationTime);
            try
            {
                if (!Directory.Exists(aktion.Ziel))
                {
                    Directory.CreateDirectory(aktion.Ziel);
                    // The job's Richtung text fills the arrow column of this row.
                    Protokolliere(aktion.Job, true, aktion.Job.Texte.Erzeugt,
                        erzeugtString, aktion.Job.Richtung, aktion.Ziel, string.Empty);
                    aktion.Aktion = Aktionen.OrdnerErzeugt;
                    aktion.Quelldatum = erzeugtString;
                    aktion.Zieldatum = Stempel(DateTime.Now);
                    aktion.Quellgroesse = "-";
                    aktion.Zielgroesse = "-";
                    aktion.Ausgefuehrt = true;
                    aktion.Fehler = string.Empty;
                    ergebnisAnzahl.Erzeugt++;
                }
            }
            catch (Exception e)
            {
                aktion.Aktion = Aktionen.FehlerOrdnerErzeugen;
                aktion.Quelldatum = erzeugtString;
                aktion.Fehler = e.Message;
                aktion.Ausgefuehrt = false;
                ergebnisAnzahl.Fehler++;
            }
        }

        /// <summary>
        /// Appends one HTML table row to job.Protokoll with cells in the order aktion, pfeil,
        /// quellDatum, zielDatum, ziel; failed rows get the class fehler. Nothing is written in
        /// preview or when Protokollieren is off.
        /// </summary>
        public static void Protokolliere(Job job, bool erfolgreich, string aktion,
            string quellDatum, string pfeil, string ziel, string zielDatum)
        {
            if (job.Vorschau || !job.Protokollieren)
                return;
            var protokoll = job.Protokoll;
            protokoll.Append(erfolgreich ? "<tr>" : "<tr class='fehler'>");
            Eintragen(protokoll, aktion);
            Eintragen(protokoll, pfeil);
            Eintragen(protokoll, quellDatum);
            Eintragen(protokoll, zielDatum);
            // Only successful rows are shortened. Replace removes every occurrence, not only a
            // prefix: with job.Ziel set to C:\Sicherung, the path C:\Sicherung\a\b.txt becomes
            // \a\b.txt.
            if (erfolgreich)
            {
                // Den Anteil der Forderverzeichnisse, den alle Pfade enthalten, aus den Pfaden löschen
                ziel = ziel.Replace(job.Ziel, string.Empty)
                    .Replace(job.Quelle, string.Empty);
            }
            Eintragen(protokoll, ziel);
            protokoll.AppendLine("</tr>");
        }

        /// <summary>
        /// Wraps the value in a td cell and appends the text as given.
        /// </summary>
        private static void Eintragen(StringBuilder protokoll, string wert)
        {
            protokoll.Append("<td>");
            protokoll.Append(wert);
            protokoll.Append("</td>");
        }

        /// <summary>
        /// Formats the date as the year, then the month and day each padded to two digits, then a
        /// space and the culture's long time string; month 3 and day 7 give -03-07. Any date in the
        /// year 1601 is shown as the all-zero placeholder instead.
        /// </summary>
        public static string Stempel(DateTime datum)
        {
            return datum.Year == 1601
                    ? "00.00.0000 00:00:00"
                    : datum.Year + "-" + datum.Month.ToString("D2") + "-" + datum.Day.ToString("D2") + " " + datum.ToLongTimeString();
        }

        /// <summary>
        /// Groesse uses this so that it can group digits from the right with a left-to-right regex.
        /// </summary>
        private static string Reverse(string text)
        {
            char[] charArray = text.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        /// <summary>
        /// Returns the file length with a dot after every three digits counted from the right. Any
        /// failure, such as a missing file, returns "???".
        /// </summary>
        public static string Groesse(string datei)
        {
            try
            {
                long gr = new FileInfo(datei).Length;
                string erg = gr.ToString();
                erg = Reverse(erg);
                // After reversing, a dot follows each full three-digit group. For 1234567: 7654321
                // becomes 765.432.1, which reverses to 1.234.567. For 123456 the result has a
                // trailing dot, which becomes a leading dot after reversing and is cut off below.
                erg = Regex.Replace(erg, "(.{3})", "$1.");
                erg = Reverse(erg);
                return erg.StartsWith(".") ? erg.Substring(1) : erg;
            }
            catch
            {
                return "???";
            }
        }

        /// <summary>
        /// Returns true only when the source's write time is later than the target's by more than
        /// Toleranz seconds. Milliseconds are ignored, and a one-hour daylight shift on files of
        /// equal length does not count.
        /// </summary>
        public static bool Vergleichen(Job job, string quelldatei, string zieldatei)
        {
            FileInfo infoQuelle = new(quelldatei);
            FileInfo infoZiel = new(zieldatei);
            DateTime quelldatum = infoQuelle.LastWriteTime;
            DateTime zieldatum = infoZiel.LastWriteTime;
            if ((quelldatum < zieldatum) || (quelldatum == zieldatum))
                return false;   // schon okay
            // Truncating to whole seconds makes 12:00:05.7 and 12:00:05.2 equal, so such a pair
            // returns false.
            DateTime qDatum = new(quelldatum.Year, quelldatum.Month, quelldatum.Day,
                quelldatum.Hour, quelldatum.Minute, quelldatum.Second);
            DateTime zDatum = new(zieldatum.Year, zieldatum.Month, zieldatum.Day,
                zieldatum.Hour, zieldatum.Minute, zieldatum.Second);
            if (qDatum == zDatum)
                return false;   // schon okay
            TimeSpan diff = qDatum - zDatum;
            if (qDatum.Year != zDatum.Year || qDatum.Month != zDatum.Month || qDatum.Day != zDatum.Day)
            {
                if (DaylightCheck(job, infoZiel, infoQuelle, diff))
                    return false;   // schon okay
            }
            // Kommt das von der Sommerzeitumstellung?
            if (DaylightCheck(job, infoZiel, infoQuelle, diff))
                return false;   // schon okay
            // For a difference of 3 seconds, a Toleranz of 2 falls through to true and a Toleranz
            // of 5 returns false.
            if (Math.Abs(diff.TotalSeconds) <= job.Toleranz)
                return false;  // schon okay
            return true;
        }

        /// <summary>
        /// Treats a gap of one hour, plus at most one second, as a daylight-saving shift when
        /// Daylight is on and both files have the same length. A gap of 1:00:01 passes; 1:00:02 or
        /// 1:01:00 does not.
        /// </summary>
        private static bool DaylightCheck(Job job, FileInfo infoZiel, FileInfo infoQuelle, TimeSpan diff)
        {
            if (job.Daylight && diff.Days == 0 && Math.Abs(diff.Hours) == 1
                && Math.Abs(diff.Minutes) == 0 && Math.Abs(diff.Seconds) <= 1
                && infoQuelle.Length == infoZiel.Length)
                return true;
            return false;
        }
    }
}
