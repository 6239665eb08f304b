/*
 * Describes one synchronisation job: folders, sync mode, filters and log options are saved by XML
 * serialization, while the XmlIgnore properties hold run-time state such as preview mode,
 * language, texts and the log being built. The Info methods render these settings in German or
 * English. InfoErzeugen arranges them as HTML for the log, and TooltipErzeugen as plain lines. A
 * run brackets its work with ProtokollStart and ProtokollEnde: the first opens an HTML table in
 * Protokoll, whatever is appended in between lands inside it, and the second closes it and writes
 * the file with the newest run on top. Clone copies the job with its own filter lists.
 */
using SyncIt.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

namespace SyncIt.Klassen
{
    public class Job
    {
        public string Bezeichnung { get; set; }

        public string Guid { get; set; }

        public string Quelle { get; set; }

        public string Ziel { get; set; }

        public Synchronisierungsart Synchronisierungsart { get; set; }

        public bool Groesse { get; set; }

        public bool Aktiv { get; set; }

        public bool Protokollieren { get; set; }

        /// <summary>
        /// Only counts when Protokollieren is also true. Then ProtokollStart deletes the existing
        /// log file, so the run starts a new log instead of adding to the old one.
        /// </summary>
        public bool Reinigen { get; set; }

        public OrdnerRelevanz UnterordnerModus { get; set; }

        /// <summary>
        /// Full paths of excluded folders below Quelle; InfoOrdnerWert removes the Quelle prefix
        /// for display.
        /// </summary>
        public List<string> Ausschluss { get; set; }

        public DateiRelevanz DateiModus { get; set; }

        /// <summary>
        /// Only one of the two filter lists is shown, chosen by DateiModus: Positiv lists the types
        /// to include, Negativ the types to leave out.
        /// </summary>
        public List<string> DateifilterListePositiv { get; set; }

        public List<string> DateifilterListeNegativ { get; set; }

        /// <summary>
        /// A number of seconds, as InfoToleranz prints it.
        /// </summary>
        public int Toleranz { get; set; }

        public bool Daylight { get; set; }

        /// <summary>
        /// XmlSerializer skips the properties from here on, so they are not saved and start at
        /// their defaults after loading.
        /// </summary>
        [XmlIgnore]
        public bool Vorschau { get; set; }

        [XmlIgnore]
        public Sprachen Sprache { get; set; }

        [XmlIgnore]
        public bool Ungueltig { get; set; }

        /// <summary>
        /// Created by ProtokollStart. ProtokollEnde appends to it without a null check, so it must
        /// have been started whenever logging is on.
        /// </summary>
        [XmlIgnore]
        public StringBuilder Protokoll { get; set; }

        [XmlIgnore]
        public string Richtung { get; set; }

        [XmlIgnore]
        public Richtung RichtungsArt { get; set; }

        [XmlIgnore]
        public Texte Texte { get; set; }

        /// <summary>
        /// XmlSerializer calls this parameterless constructor before filling in stored values, so
        /// these defaults hold for any element missing from the file. The lists stay null until
        /// they are set.
        /// </summary>
        public Job()
        {
            Synchronisierungsart = Synchronisierungsart.ÜberschussLoeschen;
            UnterordnerModus = OrdnerRelevanz.Alle;
            DateiModus = DateiRelevanz.Alle;
        }

        /// <summary>
        /// Returns a copy whose three string lists are new List objects with the same entries, so
        /// editing the copy's filters leaves this job's lists untouched. Texte and Protokoll,
        /// however, are the same objects in both jobs.
        /// </summary>
        public Job Clone()
        {
            // AddRange below throws on a null list, so a missing list on this job is replaced by
            // an empty one first. This changes the original as well as feeding the copy.
            if (Ausschluss == null)
            {
                Ausschluss = [];
            }

            Job kopie = new()
            {
                Guid = Guid,
                Bezeichnung = Bezeichnung,
                Quelle = Quelle,
                Ziel = Ziel,
                Aktiv = Aktiv,
                Protokollieren = Protokollieren,
                Reinigen = Reinigen,
                Synchronisierungsart = Synchronisierungsart,
                UnterordnerModus = UnterordnerModus,
                DateiModus = DateiModus,
                Daylight = Daylight,
                Toleranz = Toleranz,
                Vorschau = Vorschau,
                Texte = Texte,
                Groesse = Groesse,
                RichtungsArt = RichtungsArt,
                Richtung = Richtung,
                Ungueltig = Ungueltig,
                Sprache = Sprache,
                Protokoll = Protokoll,
                DateifilterListeNegativ = [],
                DateifilterListePositiv = [],
                Ausschluss = []
            };

            if (DateifilterListeNegativ == null)
            {
                DateifilterListeNegativ = [];
            }

            if (DateifilterListePositiv == null)
            {
                DateifilterListePositiv = [];
            }

            // Copying the entries instead of assigning the lists is what keeps the two jobs' lists
            // apart.
            kopie.DateifilterListeNegativ.AddRange(DateifilterListeNegativ);
            kopie.DateifilterListePositiv.AddRange(DateifilterListePositiv);
            kopie.Ausschluss.AddRange(Ausschluss);

            return kopie;
        }

        /// <summary>
        /// Builds the HTML block placed under each run's heading in the log. Multi-line texts are
        /// folded onto one line by turning CRLF into ", ", e.g. ÜberschussLoeschen in English
        /// becomes "Synchronize, Delete files existing only in destination".
        /// </summary>
        public string InfoErzeugen(Sprachen sprache)
        {
            StringBuilder sb = new();

            sb.AppendLine("<b>" + Quelle + " → " + Ziel + "</b>");
            sb.AppendLine("<br><br>");
            sb.AppendLine(InfoSyncart(sprache).Replace("\r\n", ", "));

            // Touch only copies dates, so the tolerance and daylight saving settings are left out
            // for it, here and in TooltipErzeugen.
            if (Synchronisierungsart != Synchronisierungsart.Touch)
            {
                sb.AppendLine("<br>");
                sb.AppendLine(InfoToleranz(sprache).Replace("\r\n", ", "));
                sb.AppendLine("<br>");
            }

            sb.AppendLine("<br>");
            sb.AppendLine(InfoTypen(sprache));
            sb.AppendLine("<br>");
            // InfoOrdner's tabs become four non-breaking spaces and its line feeds become HTML
            // breaks, so the excluded folders appear one per line.
            sb.AppendLine(InfoOrdner(sprache).Replace("\t", "&nbsp;&nbsp;&nbsp;&nbsp;").Replace("\n", "<br>"));

            return sb.ToString();
        }

        /// <summary>
        /// Builds the plain-text tooltip: labelled source and target paths, then sync mode,
        /// tolerance unless Touch, log mode, file types and folders, separated by blank lines.
        /// </summary>
        public string TooltipErzeugen(Sprachen sprache, Texte texte)
        {
            StringBuilder sb = new();

            if (sprache == Sprachen.Deutsch)
            {
                sb.AppendLine(texte.Quelle + ":\t" + Quelle);
                sb.AppendLine(texte.Ziel + ":\t" + Ziel);
            }
            else
            {
                sb.AppendLine(texte.Quelle + ":\t\t" + Quelle);
                sb.AppendLine(texte.Ziel + ":\t" + Ziel);
            }

            sb.AppendLine(string.Empty);
            sb.AppendLine(InfoSyncart(sprache));
            sb.AppendLine(string.Empty);

            if (Synchronisierungsart != Synchronisierungsart.Touch)
            {
                sb.AppendLine(InfoToleranz(sprache));
            }

            sb.AppendLine(InfoProtokoll(sprache));
            sb.AppendLine(string.Empty);

            sb.AppendLine(InfoTypen(sprache));

            // InfoTypenListe is empty when DateiModus is Alle or when the chosen list has no
            // entries. Only then is an extra blank line added before the folder text.
            if (InfoTypenListe().Length == 0)
            {
                sb.AppendLine(string.Empty);
            }

            // The line break that InfoOrdner carries for the HTML log has no place in a tooltip.
            sb.AppendLine(InfoOrdner(sprache).Replace("<br>", string.Empty));

            return sb.ToString();
        }

        /// <summary>
        /// Gives the heading for the file filter, followed on the next lines by the chosen list
        /// when a filter mode is set. Any other language gives an empty string.
        /// </summary>
        public string InfoTypen(Sprachen sprache)
        {
            switch (sprache)
            {
                case Sprachen.Deutsch:
                    return DateiModus switch
                    {
                        DateiRelevanz.Alle => "Alle Typen",
                        DateiRelevanz.Positiv => "Nur diese Typen:\r\n" + InfoTypenListe(),
                        DateiRelevanz.Negativ => "Diese Typen nicht:\r\n" + InfoTypenListe(),
                        _ => string.Empty,
                    };
                case Sprachen.English:
                    return DateiModus switch
                    {
                        DateiRelevanz.Alle => "All types",
                        DateiRelevanz.Positiv => "Only these types:\r\n" + InfoTypenListe(),
                        DateiRelevanz.Negativ => "Not these types:\r\n" + InfoTypenListe(),
                        _ => string.Empty,
                    };
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The Auswahl text starts with an HTML break: InfoErzeugen keeps it, and TooltipErzeugen
        /// strips it.
        /// </summary>
        public string InfoOrdner(Sprachen sprache)
        {
            switch (sprache)
            {
                case Sprachen.Deutsch:
                    return UnterordnerModus switch
                    {
                        OrdnerRelevanz.Alle => "Alle Ordner",
                        OrdnerRelevanz.Auswahl => "<br>Diese Ordner ignorieren:\r\n" + InfoOrdnerWert(),
                        _ => string.Empty,
                    };
                case Sprachen.English:
                    return UnterordnerModus switch
                    {
                        OrdnerRelevanz.Alle => "All folders",
                        OrdnerRelevanz.Auswahl => "<br>Ignore these folders:\r\n" + InfoOrdnerWert(),
                        _ => string.Empty,
                    };
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Has three states. Protokollieren with Reinigen means a new log, and Protokollieren alone
        /// means adding to the existing log. Anything else means no log, including Reinigen without
        /// Protokollieren.
        /// </summary>
        public string InfoProtokoll(Sprachen sprache)
        {
            switch (sprache)
            {
                case Sprachen.Deutsch:
                    if (Protokollieren && Reinigen)
                    {
                        return "Neues Protokoll";
                    }
                    else if (Protokollieren)
                    {
                        return "Protokoll erweitern";
                    }
                    return "Kein Protokoll";
                case Sprachen.English:
                    if (Protokollieren && Reinigen)
                    {
                        return "New log";
                    }
                    else if (Protokollieren)
                    {
                        return "Continue log";
                    }
                    return "No log";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gives two lines, tolerance then the daylight setting, e.g. Toleranz 2 in English gives
        /// "Tolerance: 2 sec" and "Daylight saving time off".
        /// </summary>
        public string InfoToleranz(Sprachen sprache)
        {
            switch (sprache)
            {
                case Sprachen.Deutsch:
                    return "Toleranz: " + Toleranz + " sec\r\n" + InfoDaylight(sprache);
                case Sprachen.English:
                    return "Tolerance: " + Toleranz + " sec\r\n" + InfoDaylight(sprache);
                default:
                    return string.Empty;
            }
        }

        public string InfoDaylight(Sprachen sprache)
        {
            switch (sprache)
            {
                case Sprachen.Deutsch:
                    if (!Daylight)
                    {
                        return "Sommerzeitberücksichtigung aus";
                    }

                    return "Sommerzeitberücksichtigung an";
                case Sprachen.English:
                    if (!Daylight)
                    {
                        return "Daylight saving time off";
                    }

                    return "Daylight saving time on";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Every mode except Touch gives two lines: the word for synchronising, then what happens
        /// to files found only in the target. An unknown language or mode gives an empty string.
        /// </summary>
        public string InfoSyncart(Sprachen sprache)
        {
            switch (sprache)
            {
                case Sprachen.Deutsch:
                    return Synchronisierungsart switch
                    {
                        Synchronisierungsart.Touch => "Touch - Datum Zieldateien = Datum Quelldateien",
                        Synchronisierungsart.ÜberschussLoeschen => "Synchronisieren\r\nÜberschuss im Ziel löschen",
                        Synchronisierungsart.ZielInQuelleKopieren => "Synchronisieren\r\nÜberschuss im Ziel in Quelle kopieren",
                        Synchronisierungsart.Ignorieren => "Synchronisieren\r\nÜberschuss im Ziel ignorieren",
                        _ => "",
                    };
                case Sprachen.English:
                    return Synchronisierungsart switch
                    {
                        Synchronisierungsart.Touch => "Touch - Date of destination files = date of source files",
                        Synchronisierungsart.ÜberschussLoeschen => "Synchronize\r\nDelete files existing only in destination",
                        Synchronisierungsart.ZielInQuelleKopieren => "Synchronize\r\nCopy files existing only in destination to source",
                        Synchronisierungsart.Ignorieren => "Synchronize\r\nIgnore files existing only in destination",
                        _ => "",
                    };
            }

            return string.Empty;
        }

        /// <summary>
        /// The folder "Protokolle" beside the running assembly, recomputed on every read.
        /// </summary>
        public string ProtokollPfad { get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Protokolle"); } }

        /// <summary>
        /// One HTML file per job, named after its Guid, inside ProtokollPfad.
        /// </summary>
        public string ProtokollDatei { get { return Path.Combine(ProtokollPfad, "SyncIt " + Guid) + ".html"; } }

        /// <summary>
        /// Stores the language for ProtokollEnde even when nothing is logged. It then returns early
        /// in preview mode or with logging off, leaving Protokoll untouched.
        /// </summary>
        public void ProtokollStart(Sprachen sprache)
        {
            Sprache = sprache;

            if (Vorschau || !Protokollieren)
            {
                return;
            }

            // styles.css is written only when the folder itself is created. The log pages link to
            // it by a relative name, so it has to sit next to them.
            if (!Directory.Exists(ProtokollPfad))
            {
                Directory.CreateDirectory(ProtokollPfad);
                File.WriteAllText(Path.Combine(ProtokollPfad, "styles.css"), Resources.styles);
            }

            // Deleting the old file here makes ProtokollEnde take its path for writing a new file.
            if (Reinigen && File.Exists(ProtokollDatei))
            {
                File.Delete(ProtokollDatei);
            }

            // Writes the run header and opens a table. The table stays open for rows until
            // ProtokollEnde closes it.
            Protokoll = new StringBuilder();
            Protokoll.Append("<h2>");
            Protokoll.Append(DateTime.Now.ToShortDateString() + ", " + DateTime.Now.ToShortTimeString());
            Protokoll.Append("</h2>");
            Protokoll.Append("<p>");
            Protokoll.Append(InfoErzeugen(sprache));
            Protokoll.AppendLine("</p>");
            Protokoll.AppendLine("<table>");
        }

        /// <summary>
        /// Uses the same guard as ProtokollStart, so Vorschau and Protokollieren must not change
        /// between the two calls. Otherwise Protokoll may be null or left over from an earlier run.
        /// </summary>
        public void ProtokollEnde()
        {
            if (Vorschau || !Protokollieren)
            {
                return;
            }

            Protokoll.AppendLine("</table>");
            Protokoll.AppendLine("<br> <br> <br>");

            string protokollfuer = Sprache == Sprachen.Deutsch ? "Protokoll für " : "Log for ";
            // The page header ends with the marker <xxx>, which the next call uses to find and
            // remove this header when it extends the file.
            string html = "<head><title>Sync.It  " + protokollfuer + Bezeichnung + "</title><meta http-equiv='Content-Type' content='text/html;charset=utf-8' /><link href='styles.css' rel='stylesheet'></head><body><h1>" + Bezeichnung + "</h1><xxx>";

            if (!File.Exists(ProtokollDatei))
            {
                File.WriteAllText(ProtokollDatei, html + Protokoll);
                return;
            }

            string oldText = File.ReadAllText(ProtokollDatei);
            // Drops the earlier header so only the new one remains. Without
            // RegexOptions.Singleline the dot does not match line breaks; this works because the
            // header string above contains none.
            oldText = System.Text.RegularExpressions.Regex.Replace(oldText, "<head>.+?<xxx>", string.Empty);

            // The new run comes first, then the earlier runs, e.g. after runs A and B the file
            // holds the header, then B, then A.
            File.WriteAllText(ProtokollDatei, html + Protokoll + oldText);
        }

        /// <summary>
        /// Only the list for the current DateiModus is rendered; Alle gives an empty string.
        /// </summary>
        public string InfoTypenListe()
        {
            return DateiModus switch
            {
                DateiRelevanz.Alle => string.Empty,
                DateiRelevanz.Positiv => DateifilterListePositiv.AlsZeilenString(),
                DateiRelevanz.Negativ => DateifilterListeNegativ.AlsZeilenString(),
                _ => string.Empty,
            };
        }

        /// <summary>
        /// Lists excluded folders relative to the source, e.g. Quelle "C:\Daten" and entry
        /// "C:\Daten\Bilder" give "Bilder". Replace removes every occurrence of that prefix text,
        /// not only a leading one.
        /// </summary>
        public string InfoOrdnerWert()
        {
            return Ausschluss.Select(uo => uo.Replace(Quelle + "\\", string.Empty)).ToList().AlsZeilenString();
        }

        /// <summary>
        /// Removes a single trailing backslash from source and target, e.g. "C:\Daten\" becomes
        /// "C:\Daten" and "D:\" becomes "D:". Both paths must be non-null.
        /// </summary>
        public void Saeubern()
        {
            if (Quelle.EndsWith("\\"))
            {
                Quelle = Quelle.Substring(0, Quelle.Length - 1);
            }

            if (Ziel.EndsWith("\\"))
            {
                Ziel = Ziel.Substring(0, Ziel.Length - 1);
            }
        }
    }
}
