using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SyncIt.Formulare
{
    /// <summary>
    /// Main form for the application. Manages job lists, synchronization operations, and UI state.
    /// </summary>
    public class FormMain : Form
    {
        /// <summary>
        /// ReportProgress's percentage argument is used here as a message kind, not a percentage.
        /// The ProgressChanged handlers switch on these three values and take the payload from
        /// UserState: a status text for LabelRefresh, an int percent for DateiFortschritt, and
        /// nothing for GesamtFortschritt.
        /// </summary>
        private const int Progress_LabelRefresh = 11;
        private const int Progress_GesamtFortschritt = 55;
        private const int Progress_DateiFortschritt = 77;

        /// <summary>
        /// Sorter shared by every sort of the results list. listView_ColumnClick hands it the
        /// clicked column index and reassigns it as the list's sorter before each Sort.
        /// </summary>
        private readonly Klassen.Sortierer sortierer = new Klassen.Sortierer(-1);
        /// <summary>
        /// Read once in the constructor, updated by the move, resize and language handlers, and
        /// written back with the job list items in MainForm_FormClosing.
        /// </summary>
        private readonly Klassen.Settings settings;
        private readonly ToolTip tooltip = new ToolTip();

        /// <summary>
        /// Scans for a preview or a full run. A new instance is made per run, and LaeuftEinWorker
        /// checks both workers to lock the job menu, the buttons and closing.
        /// </summary>
        private BackgroundWorker backgroundWorkerAusfuehren;
        /// <summary>
        /// Executes the entries chosen after a preview, or the failed entries on retry.
        /// DateiKopieren picks between the two workers through ausfuehrenAusVorschauLaeuft.
        /// </summary>
        private BackgroundWorker backgroundWorkerAuswahl;
        private Steuerelemente.Spaltenauswahl spaltenauswahl;
        /// <summary>
        /// Jobs of the current scan as gathered by JobVorbereiten. The scan walks clones of them,
        /// and the completion handler closes each one's protocol.
        /// </summary>
        private List<Klassen.Job> jobs;
        /// <summary>
        /// The job the current operation works on. During a scan it is the per-job clone;
        /// JobVorbereiten and DateiKopieren also repoint it.
        /// </summary>
        private Klassen.Job job;
        private Klassen.Texte texte;
        /// <summary>
        /// Root folders of the current scan direction. OrdnerVerarbeiten strips their trailing
        /// backslash and uses them to map each source folder path onto its target path.
        /// </summary>
        private string quellOrdner;
        private string zielOrdner;
        /// <summary>
        /// True only while the selection worker runs, so DateiKopieren reports its progress to that
        /// worker instead of the scan worker.
        /// </summary>
        private bool ausfuehrenAusVorschauLaeuft;
        /// <summary>
        /// Mode of the last scan. It picks imperative or past-tense action texts, the entries'
        /// initial check state, and the status-line variant.
        /// </summary>
        private bool nurVorschau;
        /// <summary>
        /// Distinct jobs owning the entries of a selection run. Each gets its protocol opened
        /// before the run and closed by the completion handler.
        /// </summary>
        private List<Klassen.Job> jobsAusVorschau;
        /// <summary>
        /// Entries of the selection run, in execution order. The results list is cleared while they
        /// run, and the completion handler adds them back.
        /// </summary>
        private List<ListViewItem> ausfuehrenListview;
        /// <summary>
        /// Guard for the ItemChecked handlers of both lists. While it is set, code that assigns
        /// Checked does not trigger their validation or propagation logic.
        /// </summary>
        private bool noCheck;
        /// <summary>
        /// Counters for the status line. Replaced at each run start; errors are counted by the
        /// operations, the four action counters are recounted from checked entries.
        /// </summary>
        private Klassen.Anzahl ergebnisAnzahl;
        /// <summary>
        /// Entries found by a scan, collected during DoWork and put into the results list in one
        /// batch by BackgroundWorkerAusfuehrenRunWorkerCompleted.
        /// </summary>
        private List<ListViewItem> speicherErgebnisseListView;
        private Dictionary<string, TreeNode> speicherErgebnisseTreeView;
        /// <summary>
        /// Both menus are rebuilt by SpracheSetzen on each language change, and other handlers
        /// address their entries by index.
        /// </summary>
        private ContextMenuStrip jobMenu;
        private ContextMenuStrip retryMenu;
        /// <summary>
        /// Set after the edit dialog closes with OK. ListViewJobs_KeyUp then swallows the next key
        /// release once, so an Enter released after the dialog closes does not open it again.
        /// </summary>
        private bool keineTaste;
        /// <summary>
        /// The retry entry of retryMenu, kept so RetryMenu_Opening can enable it only when the last
        /// run counted errors.
        /// </summary>
        private ToolStripItem fehlerhafteErneut;

        private IContainer components;
        private Klassen.Knopf knopfLoeschen;
        private Klassen.Knopf knopfAendern;
        private Klassen.Knopf knopfNeu;
        private ListView listViewJobs;
        private ColumnHeader columnHeader1;
        private Klassen.Knopf knopfVorschau;
        private Klassen.Knopf knopfProtokoll;
        private Klassen.Knopf knopfStart;
        private Klassen.Knopf knopfAuswahl;
        private Klassen.Knopf knopfSprache;
        private ListView listViewErgebnisse;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private Klassen.Knopf knopfHilfe;
        private Label labelDatei;
        private Klassen.Fortschritt fortschrittGesamt;
        private Klassen.Fortschritt fortschrittDatei;
        private Panel panelDatei;
        private Label labelFortschrittDatei;
        private Panel panelGesamt;
        private Label labelFortschrittGesamt;
        private Klassen.Knopf knopfInfo;
        private Klassen.Knopf knopfRefresh;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private Klassen.Knopf knopfSelect;
        private Klassen.Knopf knopfKopieren;

        /// <summary>
        /// Native user32 call, used by knopfSelect_Click to move the mouse pointer onto the menu it
        /// has just opened.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32", EntryPoint = "SetCursorPos")]
        public static extern int SetCursorPos(int x, int y);
                     
        public FormMain()
        {
            // The designer controls must exist before the code below sets their properties and
            // subscribes to their events.
            InitializeComponent();
            tooltip.ToolTipTitle = "Sync.It";
            knopfRefresh.FlatAppearance.BorderSize = 0;
            // Settings come from Serialisierer.Einlesen. Size and position are applied at once,
            // with a position that lies off screen replaced first.
            settings = Klassen.Serialisierer.Einlesen();

            Width = settings.Breite;
            Height = settings.Hoehe;
            // A saved position outside the virtual screen falls back to 100. Example: Oben 2500 on
            // a screen area 1080 pixels high becomes 100, and so does a negative Oben. Links is
            // checked against the area's width and its left edge, which is negative when a monitor
            // sits left of the primary one.
            settings.Oben = settings.Oben > SystemInformation.VirtualScreen.Height ? 100 : settings.Oben;
            settings.Oben = settings.Oben < 0 ? 100 : settings.Oben;
            settings.Links = settings.Links > SystemInformation.VirtualScreen.Width ? 100 : settings.Links;
            settings.Links = settings.Links < SystemInformation.VirtualScreen.X ? 100 : settings.Links;
            Top = settings.Oben;
            Left = settings.Links;
            
            // With KeyPreview on, FormMain_KeyUp sees key releases from every control of the form
            // before the control does.
            KeyPreview = true;
            this.KeyUp += FormMain_KeyUp;
            this.Shown += FormMain_Shown;
            this.Closing += FormMain_Closing;

            
            // SpracheSetzen must come before the update check and JobsEintragen, because both use
            // the texte object it creates, and it builds the job list's context menu.
            SpracheSetzen();
            // CenterScreen is true only for the duration of the update check and is false from
            // then on.
            if (settings.AutoUpdate)
            {
                settings.CenterScreen = true;
                Klassen.Updater.SchauMalNach(settings, texte, true);
            }

            settings.CenterScreen = false;
            // Fills the job list from the settings and selects the first job.
            JobsEintragen();
            // Move is subscribed only after the saved position is applied, so the placement above
            // does not write to the settings through MainForm_Move.
            this.Move += MainForm_Move;
            // Sizes the columns once before the form is visible; the Visible check in
            // MainForm_Resize keeps this call from recording geometry.
            this.MainForm_Resize(null, null);
            knopfHilfe.Click += KnopfHilfe_Click;
            knopfSprache.Click += SpracheGeaendert;
            knopfInfo.Click += KnopfInfo_Click;
            knopfNeu.Click += buttonNeu_Click;
            knopfLoeschen.Click += buttonLoeschen_Click;
            knopfKopieren.Click += KnopfKopieren_Click;
            knopfStart.Click += buttonStart_Click;
            knopfVorschau.Click += buttonVorschau_Click;
            knopfAuswahl.Click += buttonAuswahl_Click;
            knopfProtokoll.Click += buttonProtokoll_Click;
            knopfAendern.Click += buttonÄndern_Click;
            knopfRefresh.Click += KnopfRefresh_Click;

            listViewJobs.KeyUp += ListViewJobs_KeyUp;
            listViewJobs.ItemChecked += listViewJobs_ItemCheck;
            listViewJobs.DoubleClick += listViewJobs_DoubleClick;
            listViewJobs.SelectedIndexChanged += listViewJobs_SelectedIndexChanged;
            listViewJobs.Click += listViewJobs_SelectedIndexChanged;
            listViewJobs.ItemDrag += ListViewJobs_ItemDrag;
            listViewJobs.DragOver += ListViewJobs_DragOver;
            listViewJobs.DragDrop += ListViewJobs_DragDrop;
            listViewJobs.DragEnter += ListViewJobs_DragEnter;

            listViewErgebnisse.ColumnClick += listView_ColumnClick;
            listViewErgebnisse.ItemChecked += ListViewErgebnisse_ItemChecked;
            listViewErgebnisse.DoubleClick += ListViewErgebnisse_DoubleClick;
            listViewErgebnisse.Click += ListViewErgebnisse_Click;

            listViewJobs.AllowDrop = true;
            KnoeppeSchalten();
        }

        /// <summary>
        /// Handles the Copy button click. Duplicates the selected job with a "Copy of " prefix.
        /// </summary>
        private void KnopfKopieren_Click(object sender, EventArgs e)
        {
            // Reads SelectedItems[0] without a count check. ButtonsChecken enables the button, and
            // JobMenu_Opening opens the menu, only with exactly one job selected.
            var original = listViewJobs.SelectedItems[0].Tag as Klassen.Job;
            var kopie = original.Clone();
            // The copy gets its own identifier: a new GUID in uppercase with the hyphens removed,
            // 32 hex characters, the same form buttonNeu_Click uses.
            kopie.Guid = Guid.NewGuid().ToString().ToUpper().Replace("-", string.Empty);
            var praefix = settings.Sprache == Klassen.Sprachen.Deutsch ? "Kopie von " : "Copy of ";
            kopie.Bezeichnung = praefix + original.Bezeichnung;
            // JobInListeEintragen selects the new entry, and the list allows a single selection,
            // so the edit dialog that follows opens on the copy and not on the original.
            JobInListeEintragen(kopie);
            buttonÄndern_Click(null, null);
        }

        /// <summary>
        /// Handles single click on results list.
        /// </summary>
        private void ListViewErgebnisse_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Prevents closing while the background worker is still running.
        /// </summary>
        private void FormMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is refused while a preview, full run or selection run is still working.
            if (this.LaeuftEinWorker())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Sets focus to the job list when the form is shown.
        /// </summary>
        private void FormMain_Shown(object sender, EventArgs e)
        {
            this.listViewJobs.Focus();
        }

        /// <summary>
        /// Handles double-click on a result item. Toggles the item's check state and opens Explorer to show source/destination.
        /// </summary>
        private void ListViewErgebnisse_DoubleClick(object sender, EventArgs e)
        {
            // Nothing happens without a selected entry.
            if (this.listViewErgebnisse.SelectedItems.Count == 0)
            {
                return;
            }

            // A double-click inverts the check state, so in a preview it also runs
            // ListViewErgebnisse_ItemChecked for the entry. An entry with both paths opens two
            // Explorer windows, each with its path preselected.
            this.listViewErgebnisse.SelectedItems[0].Checked = !this.listViewErgebnisse.SelectedItems[0].Checked;

            var aktionInfo = this.listViewErgebnisse.SelectedItems[0].Tag as Klassen.AktionInfo;
            if (aktionInfo == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(aktionInfo.Quelle))
            {
                System.Diagnostics.Process.Start("explorer", "/select,\"" + aktionInfo.Quelle + "\"");
            }

            if (!string.IsNullOrEmpty(aktionInfo.Ziel))
            {
                System.Diagnostics.Process.Start("explorer", "/select,\"" + aktionInfo.Ziel + "\"");
            }
        }
        
        /// <summary>
        /// Initializes the column selector control. Removes any existing control first.
        /// </summary>
        private void SpaltenauswahlInit()
        {
            // Only one selector exists at a time. The old control is removed before a new one is
            // built with the current settings, so it shows the current column choices.
            if (this.spaltenauswahl != null)
            {
                this.Controls.Remove(this.spaltenauswahl);
            }

            // The top-right anchor keeps the selector at the results list's right edge when the
            // form is resized.
            this.spaltenauswahl = new Steuerelemente.Spaltenauswahl(this.settings) { Anchor = AnchorStyles.Top | AnchorStyles.Right };
            this.spaltenauswahl.SpaltenGeaendert += this.Spaltenauswahl_SpaltenGeaendert;
            this.Controls.Add(this.spaltenauswahl);
        }

        /// <summary>
        /// Updates the results view when column selector changes.
        /// </summary>
        private void Spaltenauswahl_SpaltenGeaendert()
        {
            this.MainForm_Resize(null, null);
        }

        /// <summary>
        /// Handles global key events. Escape closes the column selector.
        /// </summary>
        private void FormMain_KeyUp(object sender, KeyEventArgs e)
        {
            if (e?.KeyCode == Keys.Escape && this.spaltenauswahl != null && this.spaltenauswahl.Visible)
            {
                this.spaltenauswahl.Visible = false;
                this.MainForm_Resize(null, null);
            }

            if (e?.KeyCode == Keys.F1)
            {
                new FormHilfe(settings, texte).Show(this);
            }

            if (e?.KeyCode == Keys.Add || e?.KeyCode == Keys.Oemplus)
            {
                this.buttonNeu_Click(null, null);
            }

            if (e?.KeyCode == Keys.I)
            {
                this.KnopfInfo_Click(null, null);
            }

            if (e?.KeyCode == Keys.F5)
            {
                this.KnopfRefresh_Click(null, null);
            }

            // Ctrl+A after a run, when the results have no checkboxes, selects exactly the red
            // entries. StripRetryAll makes the same selection before a retry.
            if (e.KeyCode == Keys.A && e.Control && !this.listViewErgebnisse.CheckBoxes)
            {
                foreach (ListViewItem listViewItem in this.listViewErgebnisse.Items)
                {
                    listViewItem.Selected = listViewItem.ForeColor == Color.Red;
                }
            }
        }
    
        /// <summary>
        /// Handles the Help button click. Opens the help form.
        /// </summary>
        private void KnopfHilfe_Click(object sender, EventArgs e)
        {
            listViewJobs.Focus();
            new FormHilfe(this.settings, texte).Show(this);
        }

        /// <summary>
        /// Refreshes the job list, validating that source and target folders exist.
        /// Marks jobs with missing folders in strikeout and unchecks them.
        /// </summary>
        private void KnopfRefresh_Click(object sender, EventArgs e)
        {
            // Checks every job against the file system, which is the only way a job struck out
            // earlier becomes usable again without editing it.
            this.listViewJobs.Focus();
            foreach (ListViewItem listViewItem in this.listViewJobs.Items)
            {
                var job = listViewItem.Tag as Klassen.Job;

                // A missing source or target marks the job invalid, unchecks it and strikes it
                // through, and JobMenu_Opening then disables preview and run for it. A job whose
                // folders exist again is unstruck and marked valid, but stays unchecked until the
                // user checks it.
                if (!Directory.Exists(job.Quelle) || !Directory.Exists(job.Ziel))
                {
                    job.Ungueltig = true;
                    listViewItem.Checked = false;
                    listViewItem.Font = new Font(listViewItem.Font, FontStyle.Strikeout);
                }
                else
                {
                    job.Ungueltig = false;
                    listViewItem.Font = new Font(listViewItem.Font, FontStyle.Regular);
                }
            }
        }

        /// <summary>
        /// Validates drag enter for list view: accepts ListViewItem data.
        /// </summary>
        private void ListViewJobs_DragEnter(object sender, DragEventArgs e)
        {
            // Only a dragged ListViewItem is accepted, which ListViewJobs_ItemDrag supplies. Files
            // dragged in from outside get no effect and cannot be dropped.
            if (e.Data.GetData(typeof(ListViewItem)) is ListViewItem)
            {
                e.Effect = e.AllowedEffect;
            }
        }

        /// <summary>
        /// Handles drag-drop to reorder job items in the list.
        /// </summary>
        private void ListViewJobs_DragDrop(object sender, DragEventArgs e)
        {
            var point = this.listViewJobs.PointToClient(new Point(e.X, e.Y));
            var treffer = this.listViewJobs.HitTest(point);
            if (treffer.Item != null)
            {
                // The index is read after the dragged item is removed, so the item always lands
                // just before the drop target. Example: dragging item 1 onto item 4 puts it at
                // index 3, still before that item; dragging 4 onto 1 puts it at index 1. Dropped
                // onto itself, the item stays where it is.
                var draggedItem = (ListViewItem)e.Data.GetData(typeof(ListViewItem));
                // A clone is inserted and the dragged item is removed, so the moved row is a new
                // ListViewItem object. A drop onto empty space below the rows finds no item and
                // changes nothing.
                var newItem = draggedItem.Clone() as ListViewItem;
                if (newItem != null && draggedItem != treffer.Item)
                {
                    draggedItem.Remove();
                    this.listViewJobs.Items.Insert(treffer.Item.Index, newItem);
                }
            }
        }

        /// <summary>
        /// Selects the hovered item during drag operation for visual feedback.
        /// </summary>
        private void ListViewJobs_DragOver(object sender, DragEventArgs e)
        {
            // The row under the pointer is selected as drop feedback. With MultiSelect off, the
            // single selection follows the pointer.
            var point = this.listViewJobs.PointToClient(new Point(e.X, e.Y));
            var info = this.listViewJobs.HitTest(point);
            if (info.Item != null)
            {
                info.Item.Selected = true;
            }
        }

        /// <summary>
        /// Initiates drag operation when user drags a list view item.
        /// </summary>
        private void ListViewJobs_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The item itself is the drag payload, read back by DragEnter and DragDrop.
            this.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Handles checking/unchecking individual result items.
        /// For folder operations, checks all child items and updates color coding.
        /// </summary>
        private void ListViewErgebnisse_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Setting Checked on other entries below raises this same event. While noCheck is set,
            // those nested calls return at once instead of spreading the change again. A scan
            // holds the flag until its completion handler has added all entries.
            if (this.noCheck)
            {
                return;
            }

            this.noCheck = true;

            // Get current check state
            var check = e.Item.Checked;
            var aktionInfo = e.Item.Tag as Klassen.AktionInfo;
            // White marks an entry that will run and light pink one that will not.
            // ListviewEintragErzeugen and the folder loop below use the same pair of colors.
            e.Item.BackColor = check ? Color.White : Color.LightPink;

            if (aktionInfo != null)
            {
                // The folder's own source path is what the entries below it are matched against.
                var pfad = aktionInfo.Quelle;
                // Checking or unchecking a folder entry applies to every entry whose source path
                // lies below the folder's path; a sibling whose name merely starts the same is not.
                if (aktionInfo.BinOrdner)
                {
                    foreach (ListViewItem listViewItem in this.listViewErgebnisse.Items)
                    {
                        var info = listViewItem.Tag as Klassen.AktionInfo;
                        if (info != aktionInfo && info.Quelle.StartsWith(pfad + Path.DirectorySeparatorChar))
                        {
                            listViewItem.Checked = check;
                            listViewItem.BackColor = check ? Color.White : Color.LightPink;
                        }
                    }
                }
                else
                {
                    // For a file entry, checking it walks up and checks the folder entries that
                    // contain it, so the folders a file needs are selected along with it.
                    // Unchecking a file leaves its folders as they are.
                    var ordner = new FileInfo(pfad).DirectoryName;
                    if (check)
                    {
                        this.Selektioniere(ordner, check);
                    }
                }
            }

            // Buttons are updated while the guard is still set; the counters are recounted after
            // it is released, once for the whole change.
            this.ButtonsChecken();
            this.noCheck = false;
            this.AnzahlNeuBerechnen();
        }

        /// <summary>
        /// Recursively selects/deselects items: parent folders follow checked children.
        /// </summary>
        private void Selektioniere(string ordner, bool check)
        {
            // Finds the folder entry whose source path equals ordner, sets it, and repeats one
            // level up. Example: checking C:\A\B\f.txt passes C:\A\B; if a folder entry C:\A\B
            // exists it is checked and the walk continues with C:\A. The walk stops at the first
            // level without a folder entry of its own.
            var gefunden = false;
            foreach (ListViewItem listViewItem in this.listViewErgebnisse.Items)
            {
                var info = listViewItem.Tag as Klassen.AktionInfo;

                if (info.BinOrdner && info.Quelle == ordner)
                {
                    listViewItem.Checked = check;
                    listViewItem.BackColor = check ? Color.White : Color.LightPink;
                    ordner = new FileInfo(info.Quelle).DirectoryName;
                    gefunden = true;
                    break;
                }
            }

            if (gefunden)
            {
                this.Selektioniere(ordner, check);
            }
        }
        
        /// <summary>
        /// Increments or decrements the appropriate statistics counter based on action type.
        /// </summary>
        private void AnzahlAnpassen(Klassen.AktionInfo info, int plusMinus)
        {
            // Creating a file or a folder both count as created, and deleting either counts as
            // deleted. Failure, cancel and no-op actions match no case and change nothing.
            // AnzahlNeuBerechnen passes 1 for each checked entry.
            switch (info.Aktion)
            {
                case Klassen.Aktionen.DateiKopiert:
                    this.ergebnisAnzahl.Kopiert += plusMinus;
                    break;
                case Klassen.Aktionen.DateiErzeugt:
                case Klassen.Aktionen.OrdnerErzeugt:
                    this.ergebnisAnzahl.Erzeugt += plusMinus;
                    break;
                case Klassen.Aktionen.DateiGeloescht:
                case Klassen.Aktionen.OrdnerGeloescht:
                    this.ergebnisAnzahl.Geloescht += plusMinus;
                    break;
                case Klassen.Aktionen.DateiTouch:
                    this.ergebnisAnzahl.Touched += plusMinus;
                    break;
            }
        }
        
        /// <summary>
        /// Updates the status label with current statistics after operation completion.
        /// </summary>
        private void AnzeigeSetzen(bool vorschau)
        {
            // A preview shows imperative labels without an error count. After a run the labels are
            // past tense and the error count is added. The fields are separated by ten spaces.
            if (vorschau)
            {
                this.labelDatei.Text = this.texte.Erzeugen + ": " + this.ergebnisAnzahl.Erzeugt.ToString() + "          " + texte.Aktualisieren + ": " + this.ergebnisAnzahl.Kopiert.ToString() + "          " + texte.Loeschen + ": " + this.ergebnisAnzahl.Geloescht.ToString() + "          " + texte.Touch + ": " + this.ergebnisAnzahl.Touched.ToString() + "          " + texte.KeinZugriff + ": " + this.ergebnisAnzahl.ZugriffsFehler.ToString();
            }
            else
            {
                this.labelDatei.Text = this.texte.Erzeugt + ": " + this.ergebnisAnzahl.Erzeugt.ToString() + "          " + texte.Aktualisiert + ": " + this.ergebnisAnzahl.Kopiert.ToString() + "          " + texte.Geloescht + ": " + this.ergebnisAnzahl.Geloescht.ToString() + "          " + texte.Touched + ": " + this.ergebnisAnzahl.Touched.ToString() + "          " + texte.KeinZugriff + ": " + this.ergebnisAnzahl.ZugriffsFehler.ToString() + "          " + texte.Fehler + ": " + this.ergebnisAnzahl.Fehler.ToString();
            }
        }

        /// <summary>
        /// Handles the Info button click. Opens the version info form.
        /// </summary>
        private void KnopfInfo_Click(object sender, EventArgs e)
        {
            this.listViewJobs.Focus();
            // Modal, so the main window waits until the info form closes.
            new FormInfo(this.settings, this.texte).ShowDialog();
        }

        /// <summary>
        /// Persists form position and size to settings when form is moved.
        /// </summary>
        private void MainForm_Move(object sender, EventArgs e)
        {
            // Keeps the settings in step with the window, so the geometry written on closing is
            // the last one shown.
            this.settings.Oben = Top;
            this.settings.Links = Left;
            this.settings.Breite = Width;
            this.settings.Hoehe = Height;
        }

        /// <summary>
        /// Handles Enter key on job list to open the edit dialog.
        /// </summary>
        private void ListViewJobs_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter opens the edit dialog unless keineTaste asks to skip one key release; any
            // skipped or other key clears the flag.
            if (!this.keineTaste && e.KeyCode == Keys.Return)
            {
                this.buttonÄndern_Click(null, null);
            }
            else
            {
                this.keineTaste = false;
            }
        }

        /// <summary>
        /// Handles results list column header clicks for sorting or opening column settings.
        /// </summary>
        private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // special case on column 7
            if (e.Column == 7)
            {
                // Index 7 is the narrow "*" header added last in InitializeComponent. Clicking it
                // toggles the column selector instead of sorting.
                if (this.spaltenauswahl != null && this.spaltenauswahl.Visible)
                {
                    this.spaltenauswahl.Visible = false;
                    return;
                }

                this.SpaltenauswahlInit();

                // Places the selector below the header at the list's right edge. With the designer
                // layout (left 401, top 53, width 1016) this is x = 1393 minus the selector width,
                // y = 81.
                this.spaltenauswahl.Location = new Point(x: this.listViewErgebnisse.Left + this.listViewErgebnisse.Width - this.spaltenauswahl.Width - 24, y: this.listViewErgebnisse.Top + 28);
                this.spaltenauswahl.Show();
                this.spaltenauswahl.BringToFront();
            }
            else
            {
                // Any other column sorts the results by that column through the shared sorter.
                this.sortierer.SpalteSetzen(e.Column);
                this.listViewErgebnisse.ListViewItemSorter = this.sortierer;
                this.listViewErgebnisse.Sort();
            }
        }

        /// <summary>
        /// Enables clickable column headers and results list interaction.
        /// </summary>
        private void KnoeppeSchalten()
        {
            // Re-enables the results list and its header clicks; the completion handlers call it
            // after every run.
            this.listViewErgebnisse.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.listViewErgebnisse.Enabled = true;
        }

        /// <summary>
        /// Toggles between German and English languages.
        /// </summary>
        private void SpracheGeaendert(object sender, EventArgs e)
        {
            // The button shows the language it switches to, so "D" means switch to German.
            // SpracheSetzen sets the caption again from the new setting.
            if ((sender as Klassen.Knopf).Text == "D")
            {
                this.settings.Sprache = Klassen.Sprachen.Deutsch;
                (sender as Klassen.Knopf).Text = "E";
            }
            else
            {
                this.settings.Sprache = Klassen.Sprachen.English;
                (sender as Klassen.Knopf).Text = "D";
            }

            // The language switch rebuilds all texts and menus; the call after it recomputes the
            // button states.
            this.SpracheSetzen();
            this.listViewJobs_SelectedIndexChanged(null, null);
            this.listViewJobs.Focus();
        }
        
        /// <summary>
        /// Sets up all UI text labels, tooltips, and context menu items based on the selected language.
        /// </summary>
        private void SpracheSetzen()
        {
            // The selector exists only after it was first opened, hence the null check.
            spaltenauswahl?.SpracheSetzen();

            // Both menus are built anew on every call, so a language switch never duplicates
            // entries. Other code addresses entries by index, so both branches must add them in
            // this order: jobMenu 0 preview, 1 run, 3 log, 5 new, 6 edit, 7 copy, 8 delete, 10 to
            // top, 11 up, 12 down, 13 to bottom, with separators at 2, 4 and 9. retryMenu has 0
            // and 1 source-to-target all/none, 3 and 4 target-to-source all/none, 6 and 7 delete
            // all/none, and 9 retry failed.
            this.jobMenu = new ContextMenuStrip() { ShowImageMargin = false };
            this.jobMenu.Opening += this.JobMenu_Opening;
            this.listViewJobs.ContextMenuStrip = this.jobMenu;

            this.retryMenu = new ContextMenuStrip() { ShowImageMargin = false };
            this.retryMenu.Opening += this.RetryMenu_Opening;
            this.listViewErgebnisse.ContextMenuStrip = this.retryMenu;

            // Each branch sets the Ctrl shortcuts of its language for preview, run, log, edit and
            // copy: German Ctrl+V, A, P, B, K and English Ctrl+P, R, L, E, C. After the switch, F9
            // to F12 for the four moves and Ctrl+Insert and Ctrl+Delete for new and delete are
            // shared.
            switch (this.settings.Sprache)
            {
                case Klassen.Sprachen.Deutsch:

                    this.knopfSprache.Text = "E";
                    // The Texte object created here is what AktionsText, the status line, the
                    // tooltips and the direction matching use from now on.
                    this.texte = new Klassen.Texte(Klassen.Sprachen.Deutsch);

                    this.knopfNeu.Text = "&Neu";
                    this.knopfAendern.Text = "&Bearbeiten";
                    this.knopfLoeschen.Text = "&Löschen";
                    this.knopfKopieren.Text = "&Kopieren";
                    this.knopfProtokoll.Text = "&Protokoll";
                    this.knopfStart.Text = "&Ausführen";
                    this.knopfVorschau.Text = "&Vorschau";
                    this.knopfAuswahl.Text = "Aus&wahl";
                    this.jobMenu.Items.Add("Vorschau").Click += this.StripPreview;
                    this.jobMenu.Items.Add("Ausführen").Click += this.StripExecute;
                    this.jobMenu.Items.Add(new ToolStripSeparator());
                    this.jobMenu.Items.Add("Protokoll").Click += this.StripLog;
                    this.jobMenu.Items.Add(new ToolStripSeparator());
                    this.jobMenu.Items.Add("Neu").Click += this.buttonNeu_Click;
                    this.jobMenu.Items.Add("Bearbeiten").Click += this.StripChange;
                    this.jobMenu.Items.Add("Kopieren").Click += this.StripCopy;
                    this.jobMenu.Items.Add("Löschen").Click += this.StripDelete;
                    this.jobMenu.Items.Add(new ToolStripSeparator());
                    this.jobMenu.Items.Add("An erste Position").Click += this.StripTop;
                    this.jobMenu.Items.Add("Eine Position hoch").Click += this.StripUp;
                    this.jobMenu.Items.Add("Eine Position runter").Click += this.StripDown;
                    this.jobMenu.Items.Add("An letzte Position").Click += this.StripBottom;

                    this.retryMenu.Items.Add("Quelle → Ziel: Alle").Click += this.StripQuellZielAn;
                    this.retryMenu.Items.Add("Quelle → Ziel: Keine").Click += this.StripQuellZielAus;
                    this.retryMenu.Items.Add(new ToolStripSeparator());
                    this.retryMenu.Items.Add("Ziel → Quelle: Alle").Click += this.StripZielQuelleAn;
                    this.retryMenu.Items.Add("Ziel → Quelle: Keine").Click += this.StripZielQuelleAus;
                    this.retryMenu.Items.Add(new ToolStripSeparator());
                    this.retryMenu.Items.Add("Im Ziel löschen: Alle").Click += this.StripZielLoeschenAn;
                    this.retryMenu.Items.Add("Im Ziel löschen: Keine").Click += this.StripZielLoeschenAus;
                    this.retryMenu.Items.Add(new ToolStripSeparator());
                    this.fehlerhafteErneut = this.retryMenu.Items.Add("Alle fehlerhaften erneut ausführen");
                    this.fehlerhafteErneut.Click += this.StripRetryAll;

                    this.listViewErgebnisse.Columns[0].Text = "Aktion";
                    this.listViewErgebnisse.Columns[1].Text = "Richtung";
                    this.listViewErgebnisse.Columns[2].Text = "Quelldatum";
                    this.listViewErgebnisse.Columns[3].Text = "Zieldatum";
                    this.listViewErgebnisse.Columns[4].Text = "Quellgröße";
                    this.listViewErgebnisse.Columns[5].Text = "Zielgröße";
                    this.listViewErgebnisse.Columns[6].Text = "Datei / Ordner";
                    this.tooltip.SetToolTip(this.knopfSelect, "\r\nAuswahlmöglichkeiten");
                    this.tooltip.SetToolTip(this.knopfSprache, "\r\nSprache auf Englisch ändern");
                    this.tooltip.SetToolTip(this.knopfInfo, "\r\nVersionsinfo anzeigen");
                    this.tooltip.SetToolTip(this.knopfHilfe, "\r\nHilfe anzeigen");
                    this.tooltip.SetToolTip(this.knopfRefresh, "\r\nJobliste aktualisieren");
                    this.tooltip.SetToolTip(this.knopfStart, "\r\nFührt die Synchronisierung aller ausgewählten\r\nJobs unmittelbar aus.");
                    this.tooltip.SetToolTip(this.knopfVorschau, "\r\nFührt die Synchronisierung noch nicht aus.\r\nAlle zu synchronisierenden Dateien können\r\nanschließend aus- und abgewählt werden.");
                    this.tooltip.SetToolTip(this.knopfAuswahl, "\r\nFührt die Synchronisierung mit\r\nden ausgewählten Dateien aus.");
                    this.tooltip.SetToolTip(this.knopfProtokoll, "\r\nZeigt das Protokoll des ausgewählten Jobs an.");

                    // Translates a status line already on screen. The longer word of each pair is
                    // replaced first: replacing "Update" before "Updated" would leave a trailing
                    // "d" after the German word, and the same holds for Generated and Deleted.
                    this.labelDatei.Text = this.labelDatei.Text.Replace("Updated", "Aktualisiert").Replace("Update", "Aktualisieren").Replace("Generated", "Erzeugt").Replace("Generate", "Erzeugen").Replace("Deleted", "Gelöscht").Replace("Delete", "Löschen").Replace("Access denied", "Zugriff verweigert").Replace("Error", "Fehler");

                    (this.jobMenu.Items[0] as ToolStripMenuItem).ShortcutKeys = Keys.V | Keys.Control;
                    (this.jobMenu.Items[1] as ToolStripMenuItem).ShortcutKeys = Keys.A | Keys.Control;
                    (this.jobMenu.Items[3] as ToolStripMenuItem).ShortcutKeys = Keys.P | Keys.Control;
                    (this.jobMenu.Items[6] as ToolStripMenuItem).ShortcutKeys = Keys.B | Keys.Control;
                    (this.jobMenu.Items[7] as ToolStripMenuItem).ShortcutKeys = Keys.K | Keys.Control;
                    break;
                case Klassen.Sprachen.English:
                    this.knopfSprache.Text = "D";
                    this.texte = new Klassen.Texte(Klassen.Sprachen.English);

                    this.knopfNeu.Text = "&New";
                    this.knopfAendern.Text = "&Edit";
                    this.knopfLoeschen.Text = "&Delete";
                    this.knopfKopieren.Text = "Cop&y";
                    this.knopfProtokoll.Text = "&Show Log";
                    this.knopfStart.Text = "&Run";
                    this.knopfVorschau.Text = "&Preview";
                    this.knopfAuswahl.Text = "Se&lection";
                
                    this.jobMenu.Items.Add("Preview").Click += this.StripPreview;
                    this.jobMenu.Items.Add("Run").Click += this.StripExecute;
                    this.jobMenu.Items.Add(new ToolStripSeparator());
                    this.jobMenu.Items.Add("Show log").Click += this.StripLog;
                    this.jobMenu.Items.Add(new ToolStripSeparator());
                    this.jobMenu.Items.Add("New").Click += this.buttonNeu_Click;
                    this.jobMenu.Items.Add("Edit").Click += this.StripChange;
                    this.jobMenu.Items.Add("Copy").Click += this.StripCopy;
                    this.jobMenu.Items.Add("Delete").Click += this.StripDelete;
                    this.jobMenu.Items.Add(new ToolStripSeparator());
                    this.jobMenu.Items.Add("To first position").Click += this.StripTop;
                    this.jobMenu.Items.Add("One position up").Click += this.StripUp;
                    this.jobMenu.Items.Add("One position down").Click += this.StripDown;
                    this.jobMenu.Items.Add("To last position").Click += this.StripBottom;

                    this.retryMenu.Items.Add("Source → Destination: All").Click += this.StripQuellZielAn;
                    this.retryMenu.Items.Add("Source → Destination: None").Click +=  this.StripQuellZielAus;
                    this.retryMenu.Items.Add(new ToolStripSeparator());
                    this.retryMenu.Items.Add("Destination → Source: All").Click += this.StripZielQuelleAn;
                    this.retryMenu.Items.Add("Destination → Source: None").Click +=  this.StripZielQuelleAus;
                    this.retryMenu.Items.Add(new ToolStripSeparator());
                    this.retryMenu.Items.Add("Delete in Destination: All").Click += this.StripZielLoeschenAn;
                    this.retryMenu.Items.Add("Delete in Destination: None").Click +=  this.StripZielLoeschenAus;
                    this.retryMenu.Items.Add(new ToolStripSeparator());
                    this.fehlerhafteErneut = retryMenu.Items.Add("Run all erroneous operations again");
                    this.fehlerhafteErneut.Click += this.StripRetryAll;

                    this.listViewErgebnisse.Columns[0].Text = "Action";
                    this.listViewErgebnisse.Columns[1].Text = "Direction";
                    this.listViewErgebnisse.Columns[2].Text = "Source date";
                    this.listViewErgebnisse.Columns[3].Text = "Dest. date";
                    this.listViewErgebnisse.Columns[4].Text = "Source size";
                    this.listViewErgebnisse.Columns[5].Text = "Dest. size";
                    this.listViewErgebnisse.Columns[6].Text = "File / Folder";
                    tooltip.SetToolTip(this.knopfSelect, "\r\nSelection choices");
                    tooltip.SetToolTip(this.knopfSprache, "\r\nChange language to German");
                    tooltip.SetToolTip(this.knopfInfo, "\r\nShow version info");
                    tooltip.SetToolTip(this.knopfHilfe, "\r\nShow help");
                    tooltip.SetToolTip(this.knopfRefresh, "\r\nRefreshes the job list");
                    tooltip.SetToolTip(this.knopfStart, "\r\nPerforms the synchronization of all\r\nselected jobs directly. The result\r\nwill be displayed.");
                    tooltip.SetToolTip(this.knopfVorschau, "\r\nDoes not synchronize directly. All files\r\nto be synchronized are displayed \r\n and can be selected or deselected.");
                    tooltip.SetToolTip(this.knopfAuswahl, "\r\nPerforms the synchronization with\r\nthe selected files.");
                    tooltip.SetToolTip(this.knopfProtokoll, "\r\nDisplays the log of\r\nthe selected job.");

                    // The English counterpart rewrites a German status line. No German word here
                    // contains another of the list, so the order of these replacements does not
                    // change the result.
                    this.labelDatei.Text = this.labelDatei.Text.Replace("Aktualisieren", "Update").Replace("Aktualisiert", "Updated").Replace("Erzeugen", "Generate").Replace("Erzeugt", "Generated").Replace("Löschen", "Delete").Replace("Gelöscht", "Deleted").Replace("Zugriff verweigert", "Access denied").Replace("Fehler", "Error");

                    (this.jobMenu.Items[0] as ToolStripMenuItem).ShortcutKeys = Keys.P | Keys.Control;
                    (this.jobMenu.Items[1] as ToolStripMenuItem).ShortcutKeys = Keys.R | Keys.Control;
                    (this.jobMenu.Items[3] as ToolStripMenuItem).ShortcutKeys = Keys.L | Keys.Control;
                    (this.jobMenu.Items[6] as ToolStripMenuItem).ShortcutKeys = Keys.E | Keys.Control;
                    (this.jobMenu.Items[7] as ToolStripMenuItem).ShortcutKeys = Keys.C | Keys.Control;
                    break;
            }
            (this.jobMenu.Items[13] as ToolStripMenuItem).ShortcutKeys = Keys.F12;
            (this.jobMenu.Items[12] as ToolStripMenuItem).ShortcutKeys = Keys.F11;
            (this.jobMenu.Items[10] as ToolStripMenuItem).ShortcutKeys = Keys.F9;
            (this.jobMenu.Items[11] as ToolStripMenuItem).ShortcutKeys = Keys.F10;
            (this.jobMenu.Items[5] as ToolStripMenuItem).ShortcutKeys = Keys.Control | Keys.Insert;
            (this.jobMenu.Items[8] as ToolStripMenuItem).ShortcutKeys = Keys.Control | Keys.Delete;

            // Job tooltips are regenerated with the new texte.
            foreach (ListViewItem listViewItem in this.listViewJobs.Items)
            {
                listViewItem.ToolTipText = (listViewItem.Tag as Klassen.Job).TooltipErzeugen(this.settings.Sprache, this.texte);
            }

            // Result entries are translated in place. The action text comes again from
            // AktionsText, and the direction column is flipped through a fixed table that maps
            // each German label to its English one and back. The table assumes the column still
            // holds the previous language's wording; a label that is not in the table stays as it
            // is.
            foreach (ListViewItem listViewItem in this.listViewErgebnisse.Items)
            {
                listViewItem.Text = this.AktionsText((listViewItem.Tag as Klassen.AktionInfo).Aktion);

                switch (listViewItem.SubItems[1].Text)
                {
                    case "Quelle":
                        listViewItem.SubItems[1].Text = "Source";
                        break;
                    case "Ziel":
                        listViewItem.SubItems[1].Text = "Destination";
                        break;
                    case "Quelle → Ziel":
                        listViewItem.SubItems[1].Text = "Source → Destination";
                        break;
                    case "Ziel → Quelle":
                        listViewItem.SubItems[1].Text = "Destination → Source";
                        break;
                    case "Source":
                        listViewItem.SubItems[1].Text = "Quelle";
                        break;
                    case "Destination":
                        listViewItem.SubItems[1].Text = "Ziel";
                        break;
                    case "Source → Destination":
                        listViewItem.SubItems[1].Text = "Quelle → Ziel";
                        break;
                    case "Destination → Source":
                        listViewItem.SubItems[1].Text = "Ziel → Quelle";
                        break;
                }

                // The stored direction follows, so the select menu's direction entries still find
                // the entry in the new language.
                (listViewItem.Tag as Klassen.AktionInfo).Richtung = listViewItem.SubItems[1].Text;
            }
        }
        
        /// <summary>
        /// Moves selected job to the first position in the list.
        /// </summary>
        private void StripTop(object sender, EventArgs e)
        {
            // The menu opens only with exactly one job selected, so SelectedItems[0] exists. The
            // first row is left in place.
            if (this.listViewJobs.SelectedItems[0].Index == 0)
            {
                return;
            }

            var item = this.listViewJobs.SelectedItems[0];
            this.listViewJobs.Items.Remove(item);
            this.listViewJobs.Items.Insert(0, item);
        }

        /// <summary>
        /// Moves selected job up one position in the list.
        /// </summary>
        private void StripUp(object sender, EventArgs e)
        {
            // Example: the row at index 3 is removed and inserted at 2, swapping places with the
            // row above.
            if (this.listViewJobs.SelectedItems[0].Index == 0)
            {
                return;
            }

            var item = this.listViewJobs.SelectedItems[0];
            var index = item.Index;
            this.listViewJobs.Items.Remove(item);
            this.listViewJobs.Items.Insert(index - 1, item);
        }

        /// <summary>
        /// Moves selected job down one position in the list.
        /// </summary>
        private void StripDown(object sender, EventArgs e)
        {
            // Example: the row at index 1 is removed and inserted at 2, which places it after the
            // row that was below it.
            if (this.listViewJobs.SelectedItems[0].Index == this.listViewJobs.Items.Count - 1)
            {
                return;
            }

            var item = this.listViewJobs.SelectedItems[0];
            var index = item.Index;
            this.listViewJobs.Items.Remove(item);
            this.listViewJobs.Items.Insert(index + 1, item);
        }

        /// <summary>
        /// Moves selected job to the last position in the list.
        /// </summary>
        private void StripBottom(object sender, EventArgs e)
        {
            // After Remove the count is one less, so inserting at Count appends. Example: with 5
            // rows, row 1 is removed, 4 remain, and it is inserted at 4, the last position.
            if (this.listViewJobs.SelectedItems[0].Index == this.listViewJobs.Items.Count - 1)
            {
                return;
            }

            var item = this.listViewJobs.SelectedItems[0];
            this.listViewJobs.Items.Remove(item);
            this.listViewJobs.Items.Insert(this.listViewJobs.Items.Count, item);
        }

        /// <summary>
        /// Initializes the retry context menu. Enables direction-based selection options and
        /// enables/disables the "retry all erroneous" menu item based on error count.
        /// </summary>
        private void RetryMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // An empty result list shows no menu at all.
            if (this.listViewErgebnisse.Items.Count == 0)
            {
                e.Cancel = true;
                return;
            }

            // The direction entries only make sense with checkboxes, that is after a preview.
            // After a real run they stay visible but disabled.
            this.retryMenu.Items[0].Enabled = this.listViewErgebnisse.CheckBoxes;
            this.retryMenu.Items[1].Enabled = this.listViewErgebnisse.CheckBoxes;
            this.retryMenu.Items[3].Enabled = this.listViewErgebnisse.CheckBoxes;
            this.retryMenu.Items[4].Enabled = this.listViewErgebnisse.CheckBoxes;
            // The delete entries also need at least one delete action among the results.
            var kannLoeschenSein = this.listViewErgebnisse.Items.Cast<ListViewItem>().Select(item => item.Tag as Klassen.AktionInfo).Any(info => info.Aktion == Klassen.Aktionen.DateiGeloescht || info.Aktion == Klassen.Aktionen.OrdnerGeloescht);
            this.retryMenu.Items[6].Enabled = this.listViewErgebnisse.CheckBoxes && kannLoeschenSein;
            this.retryMenu.Items[7].Enabled = this.listViewErgebnisse.CheckBoxes && kannLoeschenSein;
            // Retry is offered whenever the last run counted an error, in either mode.
            this.fehlerhafteErneut.Enabled = this.ergebnisAnzahl.Fehler > 0;
        }

        /// <summary>
        /// Context menu handler: Delete selected job.
        /// </summary>
        private void StripDelete(object sender, EventArgs e)
        {
            this.buttonLoeschen_Click(null, null);
        }

        /// <summary>
        /// Context menu handler: Copy selected job.
        /// </summary>
        private void StripCopy(object sender, EventArgs e)
        {
            this.KnopfKopieren_Click(null, null);
        }

        /// <summary>
        /// Context menu handler: Edit selected job.
        /// </summary>
        private void StripChange(object sender, EventArgs e)
        {
            this.buttonÄndern_Click(null, null);
        }

        /// <summary>
        /// Context menu handler: Show log for selected job.
        /// </summary>
        private void StripLog(object sender, EventArgs e)
        {
            this.buttonProtokoll_Click(null, null);
        }

        /// <summary>
        /// Context menu handler: Perform preview for the selected job.
        /// </summary>
        private void StripPreview(object sender, EventArgs e)
        {
            this.buttonVorschau_Click(this.jobMenu, null);
        }

        /// <summary>
        /// Context menu handler: Execute synchronization for the selected job.
        /// </summary>
        private void StripExecute(object sender, EventArgs e)
        {
            this.buttonStart_Click(this.jobMenu, null);
        }

        /// <summary>
        /// Context menu handler: Select all items with Source→Destination direction.
        /// </summary>
        private void StripQuellZielAn(object sender, EventArgs e)
        {
            foreach (ListViewItem listViewItem in this.listViewErgebnisse.Items)
            {
                if ((listViewItem.Tag as Klassen.AktionInfo).Richtung.StartsWith(this.texte.Quelle))
                {
                    listViewItem.Checked = true;
                }
            }

            this.ButtonsChecken();
        }

        /// <summary>
        /// Context menu handler: Deselect all items with Source→Destination direction.
        /// </summary>
        private void StripQuellZielAus(object sender, EventArgs e)
        {
            foreach (ListViewItem listViewItem in this.listViewErgebnisse.Items)
            {
                if ((listViewItem.Tag as Klassen.AktionInfo).Richtung.StartsWith(this.texte.Quelle))
                {
                    listViewItem.Checked = false;
                }
            }

            this.ButtonsChecken();
        }

        /// <summary>
        /// Context menu handler: Select all deletion items with Destination→Source direction.
        /// </summary>
        private void StripZielLoeschenAn(object sender, EventArgs e)
        {
            foreach (ListViewItem listViewItem in this.listViewErgebnisse.Items)
            {
                var aktionInfo = listViewItem.Tag as Klassen.AktionInfo;
                if (aktionInfo.Richtung.StartsWith(this.texte.Ziel))
                {
                    if (aktionInfo.Aktion == Klassen.Aktionen.DateiGeloescht || aktionInfo.Aktion == Klassen.Aktionen.OrdnerGeloescht)
                    {
                        listViewItem.Checked = true;
                    }
                }
            }

            this.ButtonsChecken();
        }

        /// <summary>
        /// Context menu handler: Deselect all deletion items with Destination→Source direction.
        /// </summary>
        private void StripZielLoeschenAus(object sender, EventArgs e)
        {
            foreach (ListViewItem listViewItem in this.listViewErgebnisse.Items)
            {
                var aktionInfo = listViewItem.Tag as Klassen.AktionInfo;
                if (aktionInfo.Richtung.StartsWith(this.texte.Ziel))
                {
                    if (aktionInfo.Aktion == Klassen.Aktionen.DateiGeloescht || aktionInfo.Aktion == Klassen.Aktionen.OrdnerGeloescht)
                    {
                        listViewItem.Checked = false;
                    }
                }
            }

            this.ButtonsChecken();
        }

        /// <summary>
        /// Context menu handler: Select all items with Destination→Source direction.
        /// </summary>
        private void StripZielQuelleAn(object sender, EventArgs e)
        {
            foreach (ListViewItem listViewItem in this.listViewErgebnisse.Items)
            {
                if ((listViewItem.Tag as Klassen.AktionInfo).Richtung.StartsWith(this.texte.Ziel))
                {
                    listViewItem.Checked = true;
                }
            }

            this.ButtonsChecken();
        }

        /// <summary>
        /// Context menu handler: Deselect all items with Destination→Source direction.
        /// </summary>
        private void StripZielQuelleAus(object sender, EventArgs e)
        {
            foreach (ListViewItem listViewItem in this.listViewErgebnisse.Items)
            {
                if ((listViewItem.Tag as Klassen.AktionInfo).Richtung.StartsWith(this.texte.Ziel))
                {
                    listViewItem.Checked = false;
                }
            }

            this.ButtonsChecken();
        }

        /// <summary>
        /// Context menu handler: Select all failed/error items for retry execution.
        /// </summary>
        private void StripRetryAll(object sender, EventArgs e)
        {
            foreach (ListViewItem listViewItem in this.listViewErgebnisse.Items)
            {
                listViewItem.Selected = listViewItem.ForeColor == Color.Red;
            }

            this.buttonAuswahl_Click(null, null);
        }

        /// <summary>
        /// Context menu handler: Retry execution of selected items.
        /// </summary>
        private void StripRetry(object sender, EventArgs e)
        {
            this.buttonAuswahl_Click(null, null);
        }

        /// <summary>
        /// Determines if any background worker operation is currently running.
        /// </summary>
        private bool LaeuftEinWorker()
        {
            // Both workers are null before their first run. Closing, the job menu and
            // ButtonsChecken all use this test.
            return (this.backgroundWorkerAusfuehren != null && this.backgroundWorkerAusfuehren.IsBusy) || (this.backgroundWorkerAuswahl != null && this.backgroundWorkerAuswahl.IsBusy);
        }

        /// <summary>
        /// Job list context menu initialization: Enables move operations and enables preview/run depending on job validity.
        /// </summary>
        private void JobMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // No job menu while any worker runs or unless exactly one job is selected. Every entry
            // below can therefore use SelectedItems[0].
            if (this.LaeuftEinWorker() || this.listViewJobs.SelectedItems.Count != 1)
            {
                e.Cancel = true;
                return;
            }

            var job = this.listViewJobs.SelectedItems[0].Tag as Klassen.Job;

            // To top and up are offered only below the first row, down and to bottom only above
            // the last. With a single row all four are disabled.
            this.jobMenu.Items[10].Enabled = this.listViewJobs.SelectedItems.Count == 1 && this.listViewJobs.SelectedItems[0].Index > 0;
            this.jobMenu.Items[11].Enabled = this.listViewJobs.SelectedItems.Count == 1 && this.listViewJobs.SelectedItems[0].Index > 0;
            this.jobMenu.Items[12].Enabled = this.listViewJobs.SelectedItems.Count == 1 && this.listViewJobs.SelectedItems[0].Index < this.listViewJobs.Items.Count - 1;
            this.jobMenu.Items[13].Enabled = this.listViewJobs.SelectedItems.Count == 1 && this.listViewJobs.SelectedItems[0].Index < this.listViewJobs.Items.Count - 1;

            this.jobMenu.Items[0].Enabled = true; // preview
            this.jobMenu.Items[1].Enabled = true; // run

            // A job struck out for missing folders can be edited, copied, moved or deleted, but
            // not previewed or run.
            if (job != null && job.Ungueltig)
            {
                this.jobMenu.Items[0].Enabled = false; // preview
                this.jobMenu.Items[1].Enabled = false; // run
            }
        }

        /// <summary>
        /// Handles the Protocol button click. Opens the protocol file with the default text editor.
        /// If no protocol exists yet, creates a new one.
        /// </summary>
        private void buttonProtokoll_Click(object sender, EventArgs e)
        {
            // Without a selected job, or without a job in its Tag, nothing happens.
            if (this.listViewJobs.SelectedItems.Count == 0)
            {
                return;
            }

            var job = this.listViewJobs.SelectedItems[0].Tag as Klassen.Job;

            if (job == null)
            {
                return;
            }

            // With no protocol file yet, the protocol is started and ended once and the
            // NixProtokoll message is shown. This click opens no file.
            if (!File.Exists(job.ProtokollDatei))
            {
                job.ProtokollStart(this.settings.Sprache);
                job.ProtokollEnde();
                MessageBox.Show(this.texte.NixProtokoll, " SyncIt", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Opens the protocol file with the program the system associates with it.
            System.Diagnostics.Process.Start(job.ProtokollDatei);
        }

        /// <summary>
        /// Copies a file with progress reporting. Handles both creation (new file) and update (existing file) operations.
        /// Checks for: user cancel, access restrictions, and disk space availability.
        /// Logs all operations to the protocol. Uses 1 MB buffer for efficient large file copies.
        /// </summary>
        /// <param name="info">File operation information to be updated.</param>
        /// <param name="erzeugen">True to create a new file, false to update existing file.</param>
        private void DateiKopieren(Klassen.AktionInfo info, bool erzeugen)
        {
            BackgroundWorker worker = null;
            try
            {
                // A selection run sets ausfuehrenAusVorschauLaeuft, so progress and cancel checks
                // use the worker that is actually running. A full run reaches here through
                // DateiErzeugenOderKopieren on the scan worker.
                worker = this.ausfuehrenAusVorschauLaeuft ? this.backgroundWorkerAuswahl : this.backgroundWorkerAusfuehren;
                // Dates and sizes are taken before the copy, so the entry shows the state found.
                // For a path that does not exist, File.GetLastWriteTime returns a date in 1601
                // instead of throwing, which is why the catch blanks a stamp starting with 1601.
                info.Quelldatum = Klassen.Dateioperationen.Stempel(File.GetLastWriteTime(info.Quelle));
                info.Quellgroesse = Klassen.Dateioperationen.Groesse(info.Quelle);
                string zielzeitpunkt = null;

                // Only an update reads the target; a create has no target yet. zielzeitpunkt goes
                // into the protocol line of an update.
                if (!erzeugen)
                {
                    zielzeitpunkt = Klassen.Dateioperationen.Stempel(File.GetLastWriteTime(info.Ziel));
                    info.Zielgroesse = Klassen.Dateioperationen.Groesse(info.Ziel);
                }

                // The status line shows both paths of the copy and resets the file bar through
                // Progress_LabelRefresh.
                worker.ReportProgress(Progress_LabelRefresh, this.texte.Kopiere + info.Quelle + "   →   " + info.Ziel);

                var buffer = new byte[1024 * 1024]; // 1MB buffer
                // The field is pointed at this action's job because the space and cancel messages
                // below read this.job.Texte.
                this.job = info.Job;

                // The three checks run in order. IstDateiVorhanden counts an access-denied file as
                // present, so an unreadable source takes this branch and becomes an access
                // failure. A present, readable file meets the space check next, and only a
                // vanished source reaches the third branch.
                if (this.IstDateiVorhanden(info.Quelle) && !this.IstZugriffMoeglich(info.Quelle))
                {
                    info.Aktion = Klassen.Aktionen.FehlerDateiErzeugen;
                    info.Fehler = info.Job.Texte.KeinZugriff + info.Quelle;
                    return;
                }

                if (this.IstDateiVorhanden(info.Quelle) && this.NichtGenugPlatzVorhanden(info.Quelle, info.Ziel))
                {
                    info.Aktion = Klassen.Aktionen.FehlerDateiErzeugen;
                    info.Fehler = this.job.Texte.NichtGenugPlatzVorhanden;
                    return;
                }

                // Unlike the two branches above, this one writes a protocol line, raises the error
                // counter and fills the file bar.
                if (!this.IstDateiVorhanden(info.Quelle))
                {
                    info.Fehler = info.Job.Texte.NichtMehrVorhanden + info.Quelle;
                    info.Quelldatum = string.Empty;

                    info.Aktion = erzeugen ? Klassen.Aktionen.FehlerDateiErzeugen : Klassen.Aktionen.FehlerDateiKopieren;
                    info.Ausgefuehrt = false;
                    // QuelleFehlt makes BackgroundWorkerAuswahlDoWork blank the source date and
                    // size columns of a source file that has gone missing.
                    info.QuelleFehlt = true;
                    Klassen.Dateioperationen.Protokolliere(info.Job, false, info.Job.Texte.NichtErzeugt, info.Quelldatum, info.Job.Richtung, info.Fehler, string.Empty);
                    this.ergebnisAnzahl.Fehler++;
                    worker.ReportProgress(Progress_DateiFortschritt, 100);
                    return;
                }

                // The source is opened read-only, and its length taken here is the base for the
                // percentage below.
                using (var source = new FileStream(info.Quelle, FileMode.Open, FileAccess.Read))
                {
                    long totalBytes = source.Length;
                    var zielReadOnly = false;
                    var zielHidden = false;
                    FileInfo zielInfo = null;

                    // Windows refuses FileMode.Create on a read-only or hidden file, so an update
                    // clears both attributes first and restores them after the target stream is
                    // closed. A create has no existing target to adjust.
                    if (!erzeugen)
                    {
                        zielInfo = new FileInfo(info.Ziel);

                        zielReadOnly = zielInfo.IsReadOnly;
                        zielHidden = zielInfo.Attributes.HasFlag(FileAttributes.Hidden);
                        if (zielReadOnly) zielInfo.IsReadOnly = false;
                        if (zielHidden) File.SetAttributes(info.Ziel, FileAttributes.Normal);
                    }

                    // FileMode.Create truncates an existing target, so an update rewrites it from
                    // the start rather than patching it.
                    using (var destination = new FileStream(info.Ziel, FileMode.Create, FileAccess.Write))
                    {
                        long totalBytesRead = 0;
                        int bytesRead;

                        // Each pass reads up to 1 MiB. An empty source returns 0 on the first
                        // read, so the loop and its percentage division never run for it.
                        while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            // The cancel check comes before the write, so the chunk just read is
                            // dropped and the partial target is removed below.
                            if (worker.CancellationPending)
                            {
                                info.Aktion = Klassen.Aktionen.Abbruch;
                                info.Fehler = job.Texte.BenutzerAbbruch;
                                break;
                            }

                            totalBytesRead += bytesRead;
                            // The percentage is computed in long integer arithmetic before it
                            // becomes a double. Example: for a 3 MiB file, 1048576 * 100 / 3145728
                            // gives 33 after the first chunk, 66 after the second and 100 after
                            // the third.
                            double prozentFertig = (totalBytesRead * 100) / totalBytes;

                            destination.Write(buffer, 0, bytesRead);
                            worker.ReportProgress(Progress_DateiFortschritt, (int)prozentFertig);
                            System.Threading.Thread.Sleep(1);
                        }
                    }

                    // Hidden is restored before read-only, because setting read-only first would
                    // leave a file whose attributes cannot be changed by SetAttributes in the same
                    // way; both end as they were found.
                    if (zielHidden) File.SetAttributes(info.Ziel, FileAttributes.Hidden);
                    if (zielReadOnly) zielInfo.IsReadOnly = true;
                }

                // A cancelled copy removes the partial target, leaves Ausgefuehrt false and counts
                // as a failure, so the completion handler lists the item in red with the failures
                // and the retry is offered.
                if (info.Aktion == Klassen.Aktionen.Abbruch)
                {
                    worker.ReportProgress(Progress_DateiFortschritt, 100);
                    File.Delete(info.Ziel);
                    info.Ausgefuehrt = false;
                    this.ergebnisAnzahl.Fehler++;
                    return;
                }

                // The target receives the source's write time, so after the copy the two files
                // carry the same timestamp.
                File.SetLastWriteTime(info.Ziel, new FileInfo(info.Quelle).LastWriteTime);

                if (erzeugen)
                {
                    Klassen.Dateioperationen.Protokolliere(info.Job, true, info.Job.Texte.Erzeugt, info.Quelldatum, info.Job.Richtung, info.Ziel, string.Empty);
                }
                else
                {
                    Klassen.Dateioperationen.Protokolliere(info.Job, true, info.Job.Texte.Aktualisiert, info.Quelldatum, info.Job.Richtung, info.Ziel, zielzeitpunkt);
                }

                // Only this path marks the entry executed and clears its message; every early
                // return or exception leaves Ausgefuehrt false.
                info.Aktion = erzeugen ? Klassen.Aktionen.DateiErzeugt : Klassen.Aktionen.DateiKopiert;
                info.Ausgefuehrt = true;
                info.Fehler = string.Empty;

                if (erzeugen)
                {
                    this.ergebnisAnzahl.Erzeugt++;
                }
                else
                {
                    this.ergebnisAnzahl.Kopiert++;
                }
            }
            catch (Exception e)
            {
                // Any exception from the stream, attribute or protocol calls ends as a failed
                // create or update with the exception's message. The 1601 stamp blanked here is
                // the date of a missing file.
                info.Quelldatum = info.Quelldatum.StartsWith("1601") ? string.Empty : info.Quelldatum;
                Klassen.Dateioperationen.Protokolliere(info.Job, false, info.Job.Texte.NichtErzeugt, info.Quelldatum, info.Job.Richtung, e.Message, string.Empty);
                info.Aktion = erzeugen ? Klassen.Aktionen.FehlerDateiErzeugen : Klassen.Aktionen.FehlerDateiKopieren;
                info.Fehler = e.Message;
                info.Ausgefuehrt = false;
                this.ergebnisAnzahl.Fehler++;
                worker.ReportProgress(Progress_DateiFortschritt, 100);
            }
        }

        /// <summary>
        /// Checks if there is enough disk space available at the destination to copy the source file.
        /// </summary>
        /// <param name="quelle">Source file path.</param>
        /// <param name="ziel">Destination file path.</param>
        /// <returns>True if source file size is greater than or equal to available disk space.</returns>
        private bool NichtGenugPlatzVorhanden(string quelle, string ziel)
        {
            // The comparison uses the source's full length against the free space of the target's
            // drive root.
            var datei = new FileInfo(quelle);
            DriveInfo drv;
            try
            {
                drv = new DriveInfo(Path.GetPathRoot(ziel));
            }
            catch (ArgumentException)
            {
                // A network share root such as "\\server\share\" is no drive, so its free space
                // is not checked and the copy itself reports a lack of space.
                return false;
            }

            // Example: a 500 MB source against 400 MB free gives true, and the copy is refused.
            // Equal sizes also count as too little. For an update, the size of the target about to
            // be replaced is not subtracted.
            return datei.Length >= drv.AvailableFreeSpace;
        }

        /// <summary>
        /// Executes a file or folder operation based on its action type (create, delete, update, touch).
        /// </summary>
        /// <param name="aktion">The operation information containing action type and paths.</param>
        private void Ausfuehren(Klassen.AktionInfo aktion)
        {
            // Protocol lines are written with job.Richtung, and one job clone serves both
            // directions, so the job takes this entry's direction before the operation.
            aktion.Job.Richtung = aktion.Richtung;
            aktion.Ausgefuehrt = false;
            // Not executed and a placeholder message are set first. Each operation that completes
            // overwrites them, so an entry whose action has no case below keeps them and the
            // completion handler shows it in red.
            aktion.Fehler = "Leer ...";
            // Always reports through backgroundWorkerAuswahl, so this method serves only the
            // selection run. The status line shows the entry's source path.
            this.backgroundWorkerAuswahl.ReportProgress(Progress_LabelRefresh, aktion.Quelle);

            switch (aktion.Aktion)
            {
                case Klassen.Aktionen.OrdnerErzeugt:
                    Klassen.Dateioperationen.OrdnerErzeugen(aktion, this.ergebnisAnzahl);
                    break;
                case Klassen.Aktionen.DateiErzeugt:
                    this.DateiKopieren(aktion, true);
                    break;
                case Klassen.Aktionen.DateiKopiert:
                    this.DateiKopieren(aktion, false);
                    break;
                case Klassen.Aktionen.DateiGeloescht:
                    // Deletions and touches have no chunked progress, so the file bar jumps to 100
                    // before the operation.
                    this.backgroundWorkerAuswahl.ReportProgress(Progress_DateiFortschritt, 100);
                    Klassen.Dateioperationen.DateiLoeschen(aktion, this.ergebnisAnzahl);
                    break;
                case Klassen.Aktionen.OrdnerGeloescht:
                    this.backgroundWorkerAuswahl.ReportProgress(Progress_DateiFortschritt, 100);
                    Klassen.Dateioperationen.OrdnerLoeschen(aktion, this.ergebnisAnzahl);
                    break;
                case Klassen.Aktionen.DateiTouch:
                    this.backgroundWorkerAuswahl.ReportProgress(Progress_DateiFortschritt, 100);
                    Klassen.Dateioperationen.DateiTatschen(aktion, this.ergebnisAnzahl);
                    break;
            }
        }
         
        /// <summary>
        /// Handles the Selection button click: Executes the selected synchronization actions in the background.
        /// </summary>
        private void buttonAuswahl_Click(object sender, EventArgs e)
        {
            // A click during a selection run acts as Abort and only requests cancellation.
            // BackgroundWorkerAuswahlDoWork sees the request before the next entry, and
            // DateiKopieren sees it between chunks.
            if (this.backgroundWorkerAuswahl != null && this.backgroundWorkerAuswahl.IsBusy)
            {
                this.backgroundWorkerAuswahl.CancelAsync();
                return;
            }

            // The buttons disabled here stay so until BackgroundWorkerAuswahlRunWorkerCompleted,
            // because ButtonsChecken leaves all states alone while a worker runs.
            this.knopfSprache.Enabled = false;
            this.knopfStart.Enabled = false;
            this.knopfProtokoll.Enabled = false;
            this.knopfVorschau.Enabled = false;
            this.knopfAendern.Enabled = false;
            this.knopfLoeschen.Enabled = false;
            this.knopfAuswahl.Text = this.settings.Sprache == Klassen.Sprachen.Deutsch ? "Abbruch" : "Abort";

            // Set before the worker starts, so every DateiKopieren call of this run reports to the
            // selection worker.
            this.ausfuehrenAusVorschauLaeuft = true;
            this.nurVorschau = false;
            this.labelFortschrittDatei.Text = string.Empty;
            this.labelFortschrittGesamt.Text = "0";
            this.fortschrittGesamt.Value = 0;
            this.fortschrittDatei.Value = 0;

            this.jobsAusVorschau = new List<Klassen.Job>();
            // StripRetryAll calls with a null sender, which takes the retry path over the selected
            // red entries. A click on the button passes the button and executes the checked
            // entries.
            this.AuswahlAusfuehrenFlach(sender == null);
            // The counters are reset after the entries are collected, so the status line after
            // this run counts only what this run did.
            this.ergebnisAnzahl = new Klassen.Anzahl();

            // A fresh worker per run, with the old one disposed, keeps handlers from earlier runs
            // from accumulating on one instance.
            this.backgroundWorkerAuswahl?.Dispose();
            this.backgroundWorkerAuswahl = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            this.backgroundWorkerAuswahl.DoWork += this.BackgroundWorkerAuswahlDoWork;
            this.backgroundWorkerAuswahl.RunWorkerCompleted += this.BackgroundWorkerAuswahlRunWorkerCompleted;
            this.backgroundWorkerAuswahl.ProgressChanged += this.backgroundWorkerAuswahl_ProgressChanged;
            this.backgroundWorkerAuswahl.RunWorkerAsync();
        }

        /// <summary>
        /// Parses the selected results list, filters for checked items (or selected error items if retry),
        /// and prepares them and their jobs for execution.
        /// </summary>
        /// <param name="retry">True if called from retry menu, false if from selection button.</param>
        private void AuswahlAusfuehrenFlach(bool retry = false)
        {
            this.listViewErgebnisse.Focus();
            this.ausfuehrenListview = new List<ListViewItem>();

            // The normal path takes the checked entries. The retry path takes only the selected
            // red entries, maps their failed action back to the operation to retry, and clears
            // their selection and red color before they run again.
            if (!retry)
            {
                foreach (ListViewItem listViewItem in this.listViewErgebnisse.CheckedItems)
                {
                    this.ausfuehrenListview.Add(listViewItem);
                }
            }
            else
            {
                foreach (ListViewItem listViewItem in this.listViewErgebnisse.SelectedItems)
                {
                    if (listViewItem.ForeColor == Color.Red)
                    {
                        var info = listViewItem.Tag as Klassen.AktionInfo;
                        this.InfoAnpassen(info);
                        this.ausfuehrenListview.Add(listViewItem);
                        listViewItem.Selected = false;
                        listViewItem.ForeColor = Color.Black;
                    }
                }
            }

            // The list is emptied here, and the completion handler adds the same items back,
            // failures first. Without checkboxes and with multi-select on, failed entries can then
            // be selected for another retry.
            this.listViewErgebnisse.Items.Clear();
            this.listViewErgebnisse.CheckBoxes = false;
            this.listViewErgebnisse.MultiSelect = true;

            foreach (ListViewItem item in this.ausfuehrenListview)
            {
                var aktionInfo = item.Tag as Klassen.AktionInfo;
                var job = aktionInfo.Job;
                // Each job is prepared once, however many entries it owns. Vorschau false makes
                // the operations real, the current texts are attached, and its protocol is opened;
                // the completion handler closes it again.
                if (!this.jobsAusVorschau.Contains(job))
                {
                    this.jobsAusVorschau.Add(job);
                    job.Vorschau = false;
                    job.Texte = this.texte;
                    job.ProtokollStart(this.settings.Sprache);
                }
            }

            // The bar gets one slot more than there are entries, and the label counts down from
            // that. Example: 4 entries give Maximum 5 and label 5, and after the fourth entry the
            // label shows 1.
            this.fortschrittGesamt.Maximum = this.ausfuehrenListview.Count + 1;
            this.labelFortschrittGesamt.Text = this.fortschrittGesamt.Maximum.ToString();
        }

        /// <summary>
        /// Modifies action info that failed, converting error actions to their success equivalents for retry.
        /// Clears the error message for the retry attempt.
        /// </summary>
        /// <param name="aktionInfo">The action info to be retyped and prepared for retry execution.</param>
        private void InfoAnpassen(Klassen.AktionInfo aktionInfo)
        {
            // The old message is cleared, so a retried entry does not carry the previous failure
            // text.
            aktionInfo.Fehler = string.Empty;

            // Only file errors and a cancelled copy are mapped back. Folder and access errors keep
            // their action, and Ausfuehren has no case for those, so retrying them runs no
            // operation. A cancelled copy removed its target, so it is created anew.
            switch (aktionInfo.Aktion)
            {
                case Klassen.Aktionen.Abbruch:
                case Klassen.Aktionen.FehlerDateiErzeugen:
                    aktionInfo.Aktion = Klassen.Aktionen.DateiErzeugt;
                    break;
                case Klassen.Aktionen.FehlerDateiKopieren:
                    aktionInfo.Aktion = Klassen.Aktionen.DateiKopiert;
                    break;
                case Klassen.Aktionen.FehlerDateiLoeschen:
                    aktionInfo.Aktion = Klassen.Aktionen.DateiGeloescht;
                    break;
                case Klassen.Aktionen.FehlerDateiTouch:
                    aktionInfo.Aktion = Klassen.Aktionen.DateiTouch;
                    break;
            }
        }
        
        /// <summary>
        /// Handles double-click on job list item. Toggles the item's checked state and opens the edit dialog.
        /// </summary>
        private void listViewJobs_DoubleClick(object sender, EventArgs e)
        {
            // With one job selected, its check state is inverted first, which runs the validation
            // in listViewJobs_ItemCheck, and then the edit dialog opens.
            if (this.listViewJobs.SelectedItems.Count == 1)
            {
                this.listViewJobs.SelectedItems[0].Checked = !this.listViewJobs.SelectedItems[0].Checked;
            }

            this.buttonÄndern_Click(null, null);
        }

        /// <summary>
        /// Recounts the four action counters from the checked items and shows the status line of
        /// the mode that ran. The error counters stay as the run left them.
        /// </summary>
        private void AnzahlNeuBerechnen()
        {
            // Only the four action counters are rebuilt. Error and access-error counts keep the
            // values the operations left.
            this.ergebnisAnzahl.Erzeugt = 0;
            this.ergebnisAnzahl.Kopiert = 0;
            this.ergebnisAnzahl.Geloescht = 0;
            this.ergebnisAnzahl.Touched = 0;

            // Unchecked, pink entries are left out, so after a preview the status line shows what
            // the Selection button would execute.
            foreach (ListViewItem listViewItem in this.listViewErgebnisse.Items)
            {
                if (listViewItem.Checked)
                {
                    var info = listViewItem.Tag as Klassen.AktionInfo;

                    if (info != null)
                    {
                        this.AnzahlAnpassen(info, 1);
                    }
                }
            }

            this.AnzeigeSetzen(this.nurVorschau);
        }

        /// <summary>
        /// Saves all settings and job configurations when the form is closing.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the settings, including the geometry kept by MainForm_Move and
            // MainForm_Resize, together with the current job list items, so an order set by
            // dragging or by the move entries is kept.
            Klassen.Serialisierer.Speichern(this.settings, this.listViewJobs.Items);
        }

        /// <summary>
        /// Adjusts results list column widths based on form size and selected column visibility options.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            // The job column fills its list minus 10 pixels. In the results list the action column
            // is fixed, and a column switched off in the settings gets width 0.
            this.listViewJobs.Columns[0].Width = this.listViewJobs.Width - 10;
            this.listViewErgebnisse.Columns[0].Width = 110;
            this.listViewErgebnisse.Columns[1].Width = this.settings.ZeigeRichtung ? 110 : 0;
            this.listViewErgebnisse.Columns[2].Width = this.settings.ZeigeQuelldatum ? 130 : 0;
            this.listViewErgebnisse.Columns[3].Width = this.settings.ZeigeZieldatum ? 130 : 0;
            this.listViewErgebnisse.Columns[4].Width = this.settings.ZeigeQuellgroesse ? 80 : 0;
            this.listViewErgebnisse.Columns[5].Width = this.settings.ZeigeZielgroesse ? 80 : 0;

            // The file column gets what remains. Example: list width 1016 with all columns shown
            // gives 110+110+130+130+80+80 = 640, so the file column is 1016 − 640 − 45 = 331. With
            // all optional columns hidden it is 1016 − 110 − 45 = 861. The "*" column keeps its
            // designer width.
            var w = this.listViewErgebnisse.Columns[1].Width + this.listViewErgebnisse.Columns[2].Width + this.listViewErgebnisse.Columns[3].Width + this.listViewErgebnisse.Columns[4].Width + this.listViewErgebnisse.Columns[5].Width + this.listViewErgebnisse.Columns[0].Width;
            this.listViewErgebnisse.Columns[6].Width = this.listViewErgebnisse.Width - w - 45;

            // Before the form is shown, as during the constructor's call, the geometry is not
            // recorded.
            if (Visible)
            {
                this.settings.Oben = this.Top;
                this.settings.Links = this.Left;
                this.settings.Breite = this.Width;
                this.settings.Hoehe = this.Height;
            }
        }

        /// <summary>
        /// Creates a new synchronization job with default settings and opens the edit dialog.
        /// </summary>
        private void buttonNeu_Click(object sender, EventArgs e)
        {
            // New jobs start with logging on, cleaning off, every file and subfolder relevant,
            // zero tolerance, and active; the same identifier form as copies.
            Klassen.Job job = new Klassen.Job()
            {
                Guid = Guid.NewGuid().ToString().ToUpper().Replace("-", string.Empty),
                Protokollieren = true,
                Reinigen = false,
                Synchronisierungsart = Klassen.Synchronisierungsart.ZielInQuelleKopieren,
                DateiModus = Klassen.DateiRelevanz.Alle,
                UnterordnerModus = Klassen.OrdnerRelevanz.Alle,
                Daylight = false,
                Toleranz = 0,
                Aktiv = true 
            };

            // Only a dialog confirmed with OK adds the job; a cancelled one is discarded.
            var formJob = new FormJob(job, this.settings.Sprache);
            if (formJob.ShowDialog() == DialogResult.OK)
            {
                job = formJob.Job;
                this.JobInListeEintragen(job);
                this.ButtonsChecken();
            }
        }
                                  
        /// <summary>
        /// Handles the Edit button click: Opens the job edit dialog for the selected job.
        /// </summary>
        private void buttonÄndern_Click(object sender, EventArgs e)
        {
            // Only a single selected job is edited. The dialog's Job replaces the item's Tag and
            // caption, then validity is re-evaluated from the two folders and the strike-through
            // follows it.
            if (this.listViewJobs.SelectedItems.Count == 1)
            {
                var job = this.listViewJobs.SelectedItems[0].Tag as Klassen.Job;
                var formJob = new FormJob(job, this.settings.Sprache);
                if (formJob.ShowDialog() == DialogResult.OK)
                {
                    job = formJob.Job;
                    this.listViewJobs.SelectedItems[0].Tag = job;
                    this.listViewJobs.SelectedItems[0].SubItems[0].Text = job.Bezeichnung;
                    this.listViewJobs.SelectedItems[0].Font = new Font(this.listViewJobs.SelectedItems[0].Font, FontStyle.Regular);
                    // Validity starts fresh so a job repaired in the dialog loses its invalid
                    // mark. The check state is not touched here.
                    job.Ungueltig = false;

                    if (!Directory.Exists(job.Quelle) || !Directory.Exists(job.Ziel))
                    {
                        job.Ungueltig = true;
                        this.listViewJobs.SelectedItems[0].Font = new Font(this.listViewJobs.SelectedItems[0].Font, FontStyle.Strikeout);
                    }

                    this.listViewJobs.SelectedItems[0].ToolTipText = job.TooltipErzeugen(this.settings.Sprache, this.texte);
                    this.ButtonsChecken();
                    // The Enter that may have closed the dialog must not reopen it when its key
                    // release reaches the job list.
                    this.keineTaste = true;
                }
            }
        }
        
        /// <summary>
        /// Handles the Delete button click: Asks for confirmation and removes the selected job from the list.
        /// </summary>
        private void buttonLoeschen_Click(object sender, EventArgs e)
        {
            // Only Yes deletes; No and Cancel both leave the list unchanged. The removal reaches
            // the saved jobs only when the form closes and saves the items.
            if (this.listViewJobs.SelectedItems.Count == 1 && MessageBox.Show(this.LoeschenText(this.listViewJobs.SelectedItems[0].Text), " SyncIt!",  MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
            {
                this.listViewJobs.SelectedItems[0].Remove();

                // The first remaining job becomes selected, so the buttons that need a selection
                // stay usable.
                if (this.listViewJobs.Items.Count > 0)
                {
                    this.listViewJobs.Items[0].Selected = true;
                }

                this.listViewJobs.Focus();
                this.ButtonsChecken();
            }
        }

        /// <summary>
        /// Returns the appropriate confirmation delete message in the current language.
        /// </summary>
        private string LoeschenText(string bezeichnung)
        {
            // Any language other than German gets the English question.
            switch (this.settings.Sprache)
            {
                case Klassen.Sprachen.Deutsch:
                    return bezeichnung + " löschen?";
                case Klassen.Sprachen.English:
                    return "Delete " + bezeichnung + "?";                
                default:
                    return "Delete " + bezeichnung + "?";                
            }
        }

        /// <summary>
        /// Handles checking/unchecking individual job items. Validates source and target folder existence.
        /// Marks invalid jobs with strikeout font when folders don't exist.
        /// </summary>
        private void listViewJobs_ItemCheck(object sender, ItemCheckedEventArgs e)
        {
            // Skipped while JobInListeEintragen or a scan holds noCheck, so loading a saved job
            // does not write Aktiv back.
            if (!this.noCheck && e.Item != null)
            {
                // The font is reset before validation, so a job that became valid again loses its
                // strike-through when checked.
                e.Item.Font = new Font(e.Item.Font, FontStyle.Regular);
                var job = e.Item.Tag as Klassen.Job;
                // Aktiv mirrors the check. Example: checking a job whose target is missing sets
                // Aktiv true, then unchecks the item, which raises this handler again and sets
                // Aktiv false, so the job ends unchecked, inactive and struck out.
                job.Aktiv = e.Item.Checked;
                job.Ungueltig = false;
                if (!Directory.Exists(job.Quelle) || !Directory.Exists(job.Ziel))
                {
                    e.Item.Checked = false;
                    e.Item.Font = new Font(e.Item.Font, FontStyle.Strikeout);
                    job.Ungueltig = true;
                }
            }

            // Button states follow every check change, even one made while noCheck is set.
            this.ButtonsChecken();
        }

        /// <summary>
        /// Populates the job list from persisted settings. Called after form initialization.
        /// </summary>
        private void JobsEintragen()
        {
            // A settings object without a job list yields an empty list.
            this.listViewJobs.Items.Clear();
            if (this.settings.Jobs != null)
            {
                foreach (var job in this.settings.Jobs)
                {
                    this.JobInListeEintragen(job);
                }
            }

            // Each added job selected itself in turn; the first row is selected again once all are
            // in.
            if (this.listViewJobs.Items.Count > 0)
            {
                this.listViewJobs.Items[0].Selected = true;
            }

            this.ButtonsChecken();
        }

        /// <summary>
        /// Cleans the job and adds it to the list with proper state.
        /// Validates source and target folders; marks invalid jobs with strikeout and unchecks them.
        /// </summary>
        private void JobInListeEintragen(Klassen.Job job)
        {
            // clean job
            job.Saeubern();

            // The Tag holds the job itself, which every handler reads back. Saeubern runs first,
            // so the entry shows the cleaned job.
            var eintrag = new ListViewItem(job.Bezeichnung) { Tag = job };
            // noCheck is set so that setting Checked from the saved Aktiv flag does not run
            // listViewJobs_ItemCheck.
            this.noCheck = true;
            this.listViewJobs.Items.Add(eintrag);
            eintrag.EnsureVisible();
            // The saved Aktiv flag sets the check, which is then overridden to false when a folder
            // is missing; Aktiv itself stays as saved.
            eintrag.Checked = job.Aktiv;
            eintrag.ToolTipText = job.TooltipErzeugen(this.settings.Sprache, this.texte);

            if (!Directory.Exists(job.Quelle) || !Directory.Exists(job.Ziel))
            {
                eintrag.Checked = false;
                eintrag.Font = new Font(eintrag.Font, FontStyle.Strikeout);
                job.Ungueltig = true;
            }

            // The list allows one selection, so the new entry becomes the only selected one.
            eintrag.Selected = true;
            this.noCheck = false;
        }

        /// <summary>
        /// Updates all button enabled/disabled states based on current selection and operation state.
        /// Manages UI responsiveness during background worker operations.
        /// </summary>
        private void ButtonsChecken()
        {
            // While a worker runs, the states set by SynchronisierungStarten or buttonAuswahl_Click
            // stay untouched until the completion handler.
            if (this.LaeuftEinWorker())
            {
                return;
            }

            // Copy, edit and log need exactly one selected job. Start and preview need at least
            // one checked job, regardless of the selection.
            this.knopfKopieren.Enabled = this.listViewJobs.SelectedItems.Count == 1;
            this.knopfLoeschen.Enabled = this.listViewJobs.SelectedItems.Count >= 1;
            this.knopfAendern.Enabled = this.listViewJobs.SelectedItems.Count == 1;
            this.knopfProtokoll.Enabled = this.listViewJobs.SelectedItems.Count == 1;
            this.knopfStart.Enabled = this.listViewJobs.CheckedItems.Count > 0;
            this.knopfVorschau.Enabled = this.listViewJobs.CheckedItems.Count > 0;
            // Selection needs a preview's checkboxes and at least one checked entry.
            this.knopfAuswahl.Enabled = this.listViewErgebnisse.CheckBoxes && this.listViewErgebnisse.CheckedItems.Count > 0;
            // The select menu button is enabled with results from a preview, or with results from
            // a run that had errors, so a retry can be chosen.
            this.knopfSelect.Enabled = this.listViewErgebnisse.Items.Count > 0 && (this.listViewErgebnisse.CheckBoxes || this.ergebnisAnzahl.Fehler > 0);
        }

        /// <summary>
        /// Updates button states when job selection changes in the list.
        /// </summary>
        private void listViewJobs_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ButtonsChecken();
        }

        /// <summary>
        /// Converts the first letter of text to lowercase. Used for message formatting in different contexts.
        /// </summary>
        private string ErsterBuchstabeKlein(string text)
        {
            // Example: "Erzeugt" becomes "erzeugt". An empty text throws, since Substring(0, 1)
            // needs a first character.
            return text.Substring(0, 1).ToLower() + text.Substring(1);
        }

        /// <summary>
        /// Returns the localized action description based on operation type and preview/final mode.
        /// </summary>
        private string AktionsText(Klassen.Aktionen aktion)
        {
            // Success actions read as an instruction in a preview and as done after a run. A
            // failure is texte.Nicht followed by the past-tense word with a lowered first letter;
            // Nop and any action not listed give an empty text.
            switch (aktion)
            {
                case Klassen.Aktionen.Abbruch:
                    return this.texte.BenutzerAbbruch;
                case Klassen.Aktionen.DateiErzeugt:
                case Klassen.Aktionen.OrdnerErzeugt:
                    return this.nurVorschau ? this.texte.Erzeugen : this.texte.Erzeugt;
                case Klassen.Aktionen.FehlerDateiErzeugen:
                case Klassen.Aktionen.FehlerOrdnerErzeugen:
                    return this.texte.Nicht + this.ErsterBuchstabeKlein(this.texte.Erzeugt);
                case Klassen.Aktionen.DateiGeloescht:
                case Klassen.Aktionen.OrdnerGeloescht:
                    return this.nurVorschau ? this.texte.Loeschen : this.texte.Geloescht;
                case Klassen.Aktionen.FehlerDateiLoeschen:
                case Klassen.Aktionen.FehlerOrdnerLoeschen:
                    return this.texte.Nicht + this.ErsterBuchstabeKlein(this.texte.Geloescht);
                case Klassen.Aktionen.DateiKopiert:
                    return this.nurVorschau ? this.texte.Aktualisieren : this.texte.Aktualisiert;
                case Klassen.Aktionen.FehlerDateiKopieren:
                    return this.texte.Nicht + this.ErsterBuchstabeKlein(this.texte.Aktualisiert);
                case Klassen.Aktionen.DateiTouch:
                    return this.nurVorschau ? this.texte.Touch : this.texte.Touched;
                case Klassen.Aktionen.FehlerDateiTouch:
                    return this.texte.Nicht + this.ErsterBuchstabeKlein(this.texte.Touched);
                case Klassen.Aktionen.FehlerOrdnerZugriff:
                case Klassen.Aktionen.FehlerDateiZugriff:
                    return this.texte.KeinZugriff;                                    
            }
            return string.Empty;
        }

        /// <summary>
        /// Removes common folder prefix from paths for cleaner display in results list.
        /// </summary>
        private string OrdnerOverhead(Klassen.AktionInfo info, string anzeige)
        {
            // An empty or null display path gives an empty string.
            if (string.IsNullOrEmpty(anzeige))
            {
                return string.Empty;
            }

            try
            {
                var quellOrdner = info.Job.Quelle;
                var zielOrdner = info.Job.Ziel;

                // Both roots lose one trailing backslash, so the cut below lands on the last
                // folder name.
                if (quellOrdner.EndsWith("\\"))
                {
                    quellOrdner = quellOrdner.Substring(0, quellOrdner.Length - 1);
                }

                if (zielOrdner.EndsWith("\\"))
                {
                    zielOrdner = zielOrdner.Substring(0, zielOrdner.Length - 1);
                }

                var ozQ = quellOrdner;
                var ozZ = zielOrdner;

                // Each root is cut to its parent, so the display keeps the root folder's name
                // onward. Example: source C:\Data\Src and target D:\Backup\Dst give D:\Backup and
                // C:\Data, and D:\Backup\Dst\sub\f.txt is shown as \Dst\sub\f.txt. A target with
                // no backslash, such as C: after trimming C:\, removes the whole roots instead.
                var index = zielOrdner.LastIndexOf('\\');
                if (index > 0)
                {
                    var str = zielOrdner.Substring(index);
                    ozQ = zielOrdner.Replace(str, string.Empty);
                    index = quellOrdner.LastIndexOf('\\');
                    str = quellOrdner.Substring(index);
                    ozZ = quellOrdner.Replace(str, string.Empty);
                }

                // Both prefixes are removed wherever they occur and case-sensitively, so one call
                // serves paths on either side.
                return anzeige.Replace(ozQ, string.Empty).Replace(ozZ, string.Empty);
            }
            catch
            {
                // Any exception, such as a job without roots or a source root without a backslash,
                // shows the path unchanged.
                return anzeige;
            }
        }

        /// <summary>
        /// Adds a list view item for the given action info, if any.
        /// </summary>
        private void EinzelErgebnisEintragen(Klassen.AktionInfo info)
        {
            if (info == null)
            {
                return;
            }

            this.ListviewEintragErzeugen(info);
        }
        
        /// <summary>
        /// Creates the ListViewItem for a result and populates columns based on action type.
        /// Swaps source and destination data for the reverse direction. Color-codes failed operations.
        /// </summary>
        private void ListviewEintragErzeugen(Klassen.AktionInfo info)
        {
            // The entry takes the direction text of the job clone at the moment it is listed,
            // which differs between the two scan passes.
            info.Richtung = info.Job.Richtung;
            // In a preview an entry starts checked unless its source size text is "0". The only
            // exception is a new file, which is checked even when empty. Unchecked entries are
            // shown pink. After a run every entry is an outcome and counts, so it stays checked.
            var listViewItem = new ListViewItem(this.AktionsText(info.Aktion)) { Checked = !this.nurVorschau || info.Aktion == Klassen.Aktionen.DateiErzeugt || info.Quellgroesse?.Trim() != "0", Tag = info, Name = info.Quelle ?? info.Ziel, BackColor = !this.nurVorschau || info.Aktion == Klassen.Aktionen.DateiErzeugt || info.Quellgroesse?.Trim() != "0" ? Color.White : Color.LightPink };

            if (info.Aktion == Klassen.Aktionen.DateiKopiert)
            {
                // A zero-size update starts unchecked in a preview, so the update counter raised
                // during the preview scan is lowered again to match what is checked.
                if (this.nurVorschau && info.Quellgroesse?.Trim() == "0")
                {
                    this.ergebnisAnzahl.Kopiert--;
                }
            }

            // The item goes into the buffer before its sub-items are added. It is the same object,
            // so the columns filled below appear when the completion handler shows the buffer.
            this.speicherErgebnisseListView.Add(listViewItem);

            // switch QuellDatum/Größe with ZielDatum/Größe if richtung is wrong
            if (info.Job.RichtungsArt == Klassen.Richtung.ZielInQuelle && info.Zieldatum != null)
            {
                // Only entries that carry a target date, such as preview updates, are swapped. On
                // the reverse pass the scan's source is the job's target, so swapping keeps the
                // job's own source values in the source columns.
                var swap = info.Quelldatum;
                info.Quelldatum = info.Zieldatum;
                info.Zieldatum = swap;

                swap = info.Quellgroesse;
                info.Quellgroesse = info.Zielgroesse;
                info.Zielgroesse = swap;
            }

            // The columns are always direction, source date, target date, source size, target size
            // and path. Each case fills all six, so sorting and the language switch can rely on
            // SubItems[1] being the direction.
            switch (info.Aktion)
            {
                case Klassen.Aktionen.DateiTouch:
                    listViewItem.SubItems.Add(info.Job.Richtung);
                    listViewItem.SubItems.Add(info.Quelldatum);
                    listViewItem.SubItems.Add(info.Zieldatum);
                    listViewItem.SubItems.Add(info.Quellgroesse);
                    listViewItem.SubItems.Add(info.Zielgroesse);
                    listViewItem.SubItems.Add(this.OrdnerOverhead(info, info.Ziel));
                    break;
                case Klassen.Aktionen.DateiErzeugt:
                case Klassen.Aktionen.OrdnerErzeugt:
                    listViewItem.SubItems.Add(info.Job.Richtung);
                    listViewItem.SubItems.Add(info.Quelldatum);
                    listViewItem.SubItems.Add("-");
                    listViewItem.SubItems.Add(info.Quellgroesse);
                    listViewItem.SubItems.Add(info.Zielgroesse);
                    listViewItem.SubItems.Add(this.OrdnerOverhead(info, info.Ziel ?? info.Quelle));
                    break;
                case Klassen.Aktionen.DateiGeloescht:
                case Klassen.Aktionen.OrdnerGeloescht:
                    // A deletion happens in the target, so its direction column shows the target
                    // word, and its only date goes into the target-date column.
                    listViewItem.SubItems.Add(this.texte.Ziel);
                    listViewItem.SubItems.Add("-");
                    listViewItem.SubItems.Add(info.Quelldatum);
                    listViewItem.SubItems.Add(info.Quellgroesse);
                    listViewItem.SubItems.Add(info.Zielgroesse);
                    listViewItem.SubItems.Add(this.OrdnerOverhead(info, info.Quelle));
                    break;
                case Klassen.Aktionen.DateiKopiert:
                    listViewItem.SubItems.Add(info.Job.Richtung);
                    listViewItem.SubItems.Add(info.Quelldatum);
                    listViewItem.SubItems.Add(info.Zieldatum);
                    listViewItem.SubItems.Add(info.Quellgroesse);
                    listViewItem.SubItems.Add(info.Zielgroesse);
                    listViewItem.SubItems.Add(this.OrdnerOverhead(info, info.Ziel));
                    break;
                case Klassen.Aktionen.FehlerDateiErzeugen:
                case Klassen.Aktionen.FehlerOrdnerErzeugen:
                    listViewItem.SubItems.Add(info.Job.Richtung);
                    listViewItem.SubItems.Add(info.Quelldatum);
                    listViewItem.SubItems.Add("-");
                    listViewItem.SubItems.Add(info.Quellgroesse);
                    listViewItem.SubItems.Add(info.Zielgroesse);
                    listViewItem.SubItems.Add(this.OrdnerOverhead(info, info.Quelle));
                    listViewItem.ForeColor = Color.Red;
                    listViewItem.ToolTipText = info.Fehler;
                    listViewItem.Checked = false;
                    break;
                case Klassen.Aktionen.FehlerDateiKopieren:
                case Klassen.Aktionen.FehlerDateiTouch:
                    listViewItem.SubItems.Add(info.Job.Richtung);
                    listViewItem.SubItems.Add(info.Quelldatum);
                    listViewItem.SubItems.Add(info.Zieldatum);
                    listViewItem.SubItems.Add(info.Quellgroesse);
                    listViewItem.SubItems.Add(info.Zielgroesse);
                    listViewItem.SubItems.Add(this.OrdnerOverhead(info, info.Quelle));
                    listViewItem.ForeColor = Color.Red;
                    listViewItem.ToolTipText = info.Fehler;
                    listViewItem.Checked = false;
                    break;
                case Klassen.Aktionen.FehlerDateiLoeschen:
                case Klassen.Aktionen.FehlerOrdnerLoeschen:
                    listViewItem.SubItems.Add(this.texte.Ziel);
                    listViewItem.SubItems.Add("-");
                    listViewItem.SubItems.Add(info.Quelldatum);
                    listViewItem.SubItems.Add(info.Quellgroesse);
                    listViewItem.SubItems.Add(info.Zielgroesse);
                    listViewItem.SubItems.Add(this.OrdnerOverhead(info, info.Ziel));
                    listViewItem.ForeColor = Color.Red;
                    listViewItem.ToolTipText = info.Fehler;
                    listViewItem.Checked = false;
                    break;
                case Klassen.Aktionen.FehlerOrdnerZugriff:
                case Klassen.Aktionen.FehlerDateiZugriff:
                    listViewItem.SubItems.Add(info.Job.Richtung);
                    listViewItem.SubItems.Add("-");
                    listViewItem.SubItems.Add("-");
                    listViewItem.SubItems.Add(info.Quellgroesse);
                    listViewItem.SubItems.Add(info.Zielgroesse);
                    // Access errors show the raw path, not shortened: the source path on the
                    // forward pass, and the path on the other side otherwise.
                    listViewItem.SubItems.Add(info.Job.RichtungsArt == Klassen.Richtung.QuelleInZiel ? info.Quelle : info.Ziel);
                    listViewItem.ForeColor = Color.Red;
                    listViewItem.ToolTipText = info.Fehler;
                    listViewItem.Checked = false;
                    break;
            }
        }
        
        /// <summary>
        /// Progress reporter for selection execution.
        /// Handles progress labels, per-file progress, and overall progress.
        /// </summary>
        private void backgroundWorkerAuswahl_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Each report advances the overall bar by one entry and shows how many remain.
            // Example: with Maximum 5 for four entries, the first report gives Value 1 and label
            // 4, and the fourth gives label 1.
            if (e.ProgressPercentage == Progress_GesamtFortschritt)
            {
                this.fortschrittGesamt.Value++;
                this.labelFortschrittGesamt.Text = (this.fortschrittGesamt.Maximum - (long)this.fortschrittGesamt.Value).ToString();
            }
            else if (e.ProgressPercentage == Progress_DateiFortschritt)
            {
                // UserState carries an int percent from DateiKopieren or a fixed 100 from
                // Ausfuehren.
                var p = (int)e.UserState;
                this.fortschrittDatei.Value = p;
                this.labelFortschrittDatei.Text = p.ToString() + "%";
            }
            else if (e.ProgressPercentage == Progress_LabelRefresh)
            {
                // A new status text means a new entry starts, so the file bar goes back to zero.
                this.fortschrittDatei.Value = 0;
                this.labelDatei.Text = (string)e.UserState;
            }
        }

        /// <summary>
        /// Progress reporter for preview mode. Updates the current file label during preview scan.
        /// </summary>
        private void BackgroundWorkerAusfuehrenVorschauProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // During a preview only status texts are shown; any other report kind is ignored.
            if (e.ProgressPercentage == Progress_LabelRefresh)
            {
                this.labelDatei.Text = (string)e.UserState;
            }
        }

        /// <summary>
        /// Progress reporter for full execution. Updates current file label and per-file progress percentage.
        /// </summary>
        private void BackgroundWorkerAusfuehrenProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A full run shows no overall progress, and the total label keeps the "???" set at
            // start until the completion handler resets it.
            if (e.ProgressPercentage == Progress_LabelRefresh)
            {
                this.labelDatei.Text = (string)e.UserState;
            }
            else if (e.ProgressPercentage == Progress_DateiFortschritt)
            {
                var p = (int)e.UserState;
                this.fortschrittDatei.Value = p;
                this.labelFortschrittDatei.Text = p.ToString() + "%";
            }
        }

        /// <summary>
        /// Called when selection execution completes. Re-enables UI, updates results with failed items at top,
        /// and finalizes protocols for each job.
        /// </summary>
        private void BackgroundWorkerAuswahlRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs when the selection worker finishes or stops after a cancel, and restores the
            // captions and buttons disabled at its start.
            this.AnzeigeSetzen(false);
            this.labelFortschrittDatei.Text = "0%";
            this.labelFortschrittGesamt.Text = "0";
            this.fortschrittDatei.Value = 0;
            this.fortschrittGesamt.Value = 0;

            this.knopfProtokoll.Enabled = true;
            this.knopfStart.Enabled = true;
            this.knopfVorschau.Enabled = true;
            this.knopfAuswahl.Text = this.settings.Sprache == Klassen.Sprachen.Deutsch ? "Auswahl" : "Selection";
            this.knopfAendern.Enabled = true;
            this.knopfLoeschen.Enabled = true;
            this.knopfSprache.Enabled = true;

            this.KnoeppeSchalten();
            this.ausfuehrenAusVorschauLaeuft = false;
            // The entries come back without checkboxes, since they are outcomes now. A retry then
            // works through the selection instead.
            this.listViewErgebnisse.CheckBoxes = false;
            // Entries not executed, with Ausgefuehrt still false, are colored red and get their
            // message as tooltip, whatever IstFehlerhaft decided during the run.
            var fehlerhaft = new List<ListViewItem>();
            foreach (var item in this.ausfuehrenListview)
            {
                var aktionInfo = item.Tag as Klassen.AktionInfo;
                if (!aktionInfo.Ausgefuehrt)
                {
                    item.ForeColor = Color.Red;
                    item.ToolTipText = aktionInfo.Fehler;
                    fehlerhaft.Add(item);
                }
            }

            foreach (var item in fehlerhaft)
            {
                this.ausfuehrenListview.Remove(item);
            }

            // Failed entries move to the front, keeping their order, before the list is refilled
            // in one update.
            this.ausfuehrenListview.InsertRange(0, fehlerhaft);

            this.listViewErgebnisse.BeginUpdate();
            this.listViewErgebnisse.Items.AddRange(this.ausfuehrenListview.ToArray());
            this.listViewErgebnisse.EndUpdate();

            this.ButtonsChecken();
            // Every protocol opened in AuswahlAusfuehrenFlach is closed here.
            foreach (var job in this.jobsAusVorschau)
            {
                job.ProtokollEnde();
            }

            this.AnzeigeSetzen(this.nurVorschau);

            this.listViewErgebnisse.Focus();
        }

        /// <summary>
        /// Called when preview or full execution completes.
        /// Re-enables UI controls, updates the results list with failed operations at the top,
        /// finalizes protocols, and recalculates statistics.
        /// </summary>
        private void BackgroundWorkerAusfuehrenRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after a preview or full run ends, cancelled or not.
            this.AnzeigeSetzen(this.nurVorschau);

            this.knopfProtokoll.Enabled = true;
            this.knopfStart.Enabled = true;

            // Clearing the Tags ends the Abort state that buttonVorschau_Click and
            // buttonStart_Click test.
            this.knopfVorschau.Tag = null;
            this.knopfStart.Tag = null;

            this.knopfVorschau.Enabled = true;
            this.knopfAendern.Enabled = true;
            this.knopfLoeschen.Enabled = true;
            this.knopfSprache.Enabled = true;
            this.fortschrittDatei.Value = 0;
            this.fortschrittGesamt.Value = 0;
            this.labelFortschrittGesamt.Text = "0";
            this.labelFortschrittDatei.Text = "0%";

            // noCheck stays set while the buffered entries are added, so their initial check
            // states do not run ListViewErgebnisse_ItemChecked; AnzahlNeuBerechnen then recounts
            // once.
            this.noCheck = true;

            // Red entries move to the front in their found order, and the rest keep theirs.
            // Example: ok1, bad1, ok2, bad2 becomes bad1, bad2, ok1, ok2.
            var fehlerhaft = new List<ListViewItem>();
            fehlerhaft.AddRange(this.speicherErgebnisseListView.Where(listViewItem => listViewItem.ForeColor == Color.Red));

            foreach (var item in fehlerhaft)
            {
                this.speicherErgebnisseListView.Remove(item);
            }

            this.speicherErgebnisseListView.InsertRange(0, fehlerhaft);

            this.listViewErgebnisse.BeginUpdate();
            this.listViewErgebnisse.Items.AddRange(this.speicherErgebnisseListView.ToArray());
            this.listViewErgebnisse.EndUpdate();

            this.KnoeppeSchalten();
            // The running button gets its caption back.
            if (this.nurVorschau)
            {
                this.knopfVorschau.Text = this.settings.Sprache == Klassen.Sprachen.Deutsch ? "Vorschau" : "Preview";
                this.knopfStart.Enabled = false;
            }
            else
            {
                this.knopfStart.Text = this.settings.Sprache == Klassen.Sprachen.Deutsch ? "Ausführen" : "Exeute";
                this.knopfVorschau.Enabled = false;
            }

            // ButtonsChecken runs after the mode-specific lines and recomputes every button's
            // enabled state from the current lists.
            this.ButtonsChecken();
            // Every job of this run gets its protocol closed.
            foreach (var job in this.jobs)
            {
                job.ProtokollEnde();
            }

            // The counters are rebuilt from the checked entries, which after a preview also
            // removes the zero-size updates that start unchecked.
            this.AnzahlNeuBerechnen();
            this.noCheck = false;

             this.listViewErgebnisse.Focus();
        }
        
        /// <summary>
        /// Background work for selection execution. Executes each chosen action from the results list
        /// and updates progress. Stops if user cancels. Marks failed items in red.
        /// </summary>
        private void BackgroundWorkerAuswahlDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Entries are processed in list order, and a cancel is honored before the next entry
            // starts.
            foreach (ListViewItem listViewItem in this.ausfuehrenListview)
            {
                if (this.backgroundWorkerAuswahl != null && this.backgroundWorkerAuswahl.CancellationPending)
                {
                    return;
                }

                // Each entry is executed from its stored AktionInfo, so its action may be changed
                // by the operation.
                var info = listViewItem.Tag as Klassen.AktionInfo;
                this.Ausfuehren(info);
                // The action text is refreshed after the operation, so a failed create shows its
                // failure text.
                listViewItem.Text = this.AktionsText(info.Aktion);

                // The source date and size columns of a vanished source are replaced by dashes.
                if (info.IstFehlerhaft())
                {
                    listViewItem.ForeColor = Color.Red;
                    listViewItem.ToolTipText = string.IsNullOrEmpty(info.Fehler) ? "Nix drinne ..." : info.Fehler;

                    if (info.QuelleFehlt)
                    {
                        listViewItem.SubItems[2].Text = "-";
                        listViewItem.SubItems[4].Text = "-";
                    }
                }

                // One overall step per entry, whatever its outcome.
                this.backgroundWorkerAuswahl.ReportProgress(Progress_GesamtFortschritt);
            }
        }

        /// <summary>
        /// Background work for preview and full execution. Synchronizes each job.
        /// Except for touch jobs, performs two directions: source→target then target→source.
        /// </summary>
        private void BackgroundWorkerAusfuehrenDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Jobs run one after another, and a cancel is honored before each job as well as
            // inside the folder walk.
            foreach (Klassen.Job original in this.jobs)
            {
                if (this.backgroundWorkerAusfuehren != null && this.backgroundWorkerAusfuehren.CancellationPending)
                {
                    return;
                }

                // Each job is scanned through a clone, so swapping Quelle and Ziel for the second
                // pass never touches the job in the list; the entries of both passes refer to this
                // clone.
                this.job = original.Clone();
                this.job.Richtung = this.texte.LinksNachRechts;
                this.job.RichtungsArt = Klassen.Richtung.QuelleInZiel;

                this.quellOrdner = this.job.Quelle;
                this.zielOrdner = this.job.Ziel;
                // The first pass walks the source tree and maps each path onto the target.
                this.OrdnerVerarbeiten(this.quellOrdner);

                // außer bei Touch auch von Ziel nach Quelle gehen

                if (this.job.Synchronisierungsart != Klassen.Synchronisierungsart.Touch)
                {
                    // The second pass swaps the roots, so OrdnerVerarbeiten walks the target tree
                    // and maps its paths back to the source. RichtungsArt and the direction text
                    // tell the helpers and the entries which way this pass goes, and the roots are
                    // swapped back afterwards.
                    System.Threading.Thread.Sleep(380);
                    this.job.RichtungsArt = Klassen.Richtung.ZielInQuelle;
                    this.job.Richtung = this.texte.RechtsNachLinks;
                    var tausch = this.job.Ziel;
                    this.job.Ziel = this.job.Quelle;
                    this.job.Quelle = tausch;
                    this.quellOrdner = this.job.Quelle;
                    this.zielOrdner = this.job.Ziel;
                    this.OrdnerVerarbeiten(this.quellOrdner);
                    this.job.RichtungsArt = Klassen.Richtung.QuelleInZiel;
                    tausch = this.job.Ziel;
                    this.job.Ziel = this.job.Quelle;
                    this.job.Quelle = tausch;
                }
            }
        }

        /// <summary>
        /// Handles Preview button click. Initiates preview mode synchronization or cancels current operation.
        /// </summary>
        private void buttonVorschau_Click(object sender, EventArgs e)
        {
            // A click during a preview acts as Abort and only requests cancellation; the running
            // scan stops at its next check.
            if (this.nurVorschau && this.knopfVorschau.Tag != null)
            {
                this.backgroundWorkerAusfuehren.CancelAsync();
                return;
            }

            this.listViewErgebnisse.Focus();
            this.SynchronisierungStarten(true, sender);
        }

        /// <summary>
        /// Handles Run button click. Initiates full synchronization or cancels current operation.
        /// </summary>
        private void buttonStart_Click(object sender, EventArgs e)
        {
            // The Tag is set only while a full run is going, so this click cancels it instead of
            // starting another.
            if (this.knopfStart.Tag != null)
            {
                this.backgroundWorkerAusfuehren.CancelAsync();
                return;
            }

            this.listViewErgebnisse.Focus();
            this.SynchronisierungStarten(false, sender);
        }
                                   
        /// <summary>
        /// Initializes and starts either preview or full synchronization execution.
        /// Disables UI controls, sets up background worker, and processes each checked job.
        /// </summary>
        /// <param name="vorschau">True for preview mode, false for full execution.</param>
        /// <param name="sender">The button that triggered this operation.</param>
        private void SynchronisierungStarten(bool vorschau, object sender)
        {
            // Set before anything else, because AktionsText, ListviewEintragErzeugen and the
            // completion handler read the mode.
            this.nurVorschau = vorschau;

            this.knopfSprache.Enabled = false;
            this.knopfProtokoll.Enabled = false;
            this.knopfAendern.Enabled = false;
            this.knopfLoeschen.Enabled = false;
            this.knopfAuswahl.Enabled = false;
            this.knopfSelect.Enabled = false;

            if (vorschau)
            {
                this.knopfVorschau.Text = this.settings.Sprache == Klassen.Sprachen.Deutsch ? "Abbruch" : "Abort";
                // A non-null Tag marks the button as the Abort button of the running scan; the
                // completion handler clears it.
                this.knopfVorschau.Tag = new object();
                this.knopfStart.Enabled = false;
            }
            else
            {
                this.knopfStart.Text = this.settings.Sprache == Klassen.Sprachen.Deutsch ? "Abbruch" : "Abort";
                this.knopfStart.Tag = new object();
                this.knopfVorschau.Enabled = false;
            }

            // Results and both buffers start empty for every run.
            this.listViewErgebnisse.Items.Clear();
            this.speicherErgebnisseListView = new List<ListViewItem>();
            this.speicherErgebnisseTreeView = new Dictionary<string, TreeNode>();
            // Checkboxes appear only in a preview, where entries are chosen for the Selection run.
            // Multi-select is on only after a real run, where failed entries are selected for a
            // retry.
            this.listViewErgebnisse.CheckBoxes = vorschau;
            this.listViewErgebnisse.MultiSelect = !vorschau;
            this.ausfuehrenAusVorschauLaeuft = false;
            this.ergebnisAnzahl = new Klassen.Anzahl();
            this.noCheck = true;
            if (!vorschau)
            {
                // A full run has no count of entries in advance, so the total shows placeholder
                // text until completion.
                this.labelFortschrittGesamt.Text = "???";
            }

            this.jobs = new List<Klassen.Job>();
            // From the job menu only the selected job runs, even if it is unchecked. Otherwise
            // every checked job runs in list order.
            if (sender != null && sender == this.jobMenu)
            {
                var eintrag = this.listViewJobs.SelectedItems[0];
                this.JobVorbereiten(vorschau, eintrag);
            }
            else
            {
                foreach (ListViewItem listViewItem in this.listViewJobs.CheckedItems)
                {
                    this.JobVorbereiten(vorschau, listViewItem);
                }
            }

            this.backgroundWorkerAusfuehren?.Dispose();
            this.backgroundWorkerAusfuehren = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            this.backgroundWorkerAusfuehren.DoWork += this.BackgroundWorkerAusfuehrenDoWork;
            this.backgroundWorkerAusfuehren.RunWorkerCompleted += this.BackgroundWorkerAusfuehrenRunWorkerCompleted;
            // A full run shows the status text and per-file percent; a preview shows only the
            // status text.
            if (!vorschau)
            {
                this.backgroundWorkerAusfuehren.ProgressChanged += this.BackgroundWorkerAusfuehrenProgressChanged;
            }
            else
            {
                this.backgroundWorkerAusfuehren.ProgressChanged += this.BackgroundWorkerAusfuehrenVorschauProgressChanged;
            }

            this.backgroundWorkerAusfuehren.RunWorkerAsync();
        }

        /// <summary>
        /// Prepares a job for execution. Normalizes folder paths with trailing backslash and initializes protocol.
        /// Ensures all required paths and settings are configured before background execution starts.
        /// </summary>
        private void JobVorbereiten(bool vorschau, ListViewItem eintrag)
        {
            // Works on the job object stored in the list, so the trailing backslash added here
            // stays on the job and the scan's clone inherits it. DateiVerarbeiten maps each file
            // by replacing job.Quelle with job.Ziel, so both roots carry the separator: C:\A\ and
            // D:\B\ turn C:\A\sub\f.txt into D:\B\sub\f.txt.
            this.job = eintrag.Tag as Klassen.Job;

            this.job.Vorschau = vorschau;
            this.job.Texte = this.texte;

            if (!this.job.Quelle.EndsWith("\\"))
            {
                this.job.Quelle += "\\";
            }

            if (!this.job.Ziel.EndsWith("\\"))
            {
                this.job.Ziel += "\\";
            }

            // A job is listed once. A full run also opens its protocol here, and a preview does
            // not.
            if (!this.jobs.Contains(this.job))
            {
                this.jobs.Add(this.job);
                if (!vorschau)
                {
                    this.job.ProtokollStart(this.settings.Sprache);
                }
            }
        }

        /// <summary>
        /// Checks if folder access is allowed by attempting to read the directory's access control list.
        /// </summary>
        /// <param name="ordner">The folder path to check.</param>
        /// <returns>True if folder is accessible; false if access is denied.</returns>
        private bool ZugriffAufOrdnerErlaubt(string ordner)
        {
            try
            {
                // Only UnauthorizedAccessException counts as denied. Where the platform cannot read
                // access lists (Mono), the folder counts as accessible and a real failure is
                // reported by the copy's own catches; other exceptions reach the catch in
                // OrdnerVerarbeiten.
                return new DirectoryInfo(ordner).GetAccessControl() != null;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (PlatformNotSupportedException)
            {
                return true;
            }
        }
        
        /// <summary>
        /// Processes a source folder and its contents. For preview mode, creates list entries without executing operations.
        /// For full execution, creates folders, copies files, touches files, and deletes items as configured.
        /// </summary>
        /// <param name="quellordner">The source folder path to process.</param>
        private void OrdnerVerarbeiten(string quellordner)
        {
            // A cancel is checked on entry to every folder, so the recursive walk unwinds quickly
            // once requested.
            if (this.backgroundWorkerAusfuehren != null && this.backgroundWorkerAusfuehren.CancellationPending)
            {
                return;
            }

            try
            {
                // The folder being read is shown in the status line.
                backgroundWorkerAusfuehren.ReportProgress(Progress_LabelRefresh, quellordner);

                // A folder excluded by the job's rules is skipped together with all its contents.
                if (!this.OrdnerIstRelevant(quellordner))
                {
                    return;
                }

                // The roots lose their trailing backslash on the first call, and later calls find
                // them already trimmed.
                if (this.quellOrdner.EndsWith("\\"))
                {
                    this.quellOrdner = this.quellOrdner.Substring(0, this.quellOrdner.Length - 1);
                }

                if (this.zielOrdner.EndsWith("\\"))
                {
                    this.zielOrdner = this.zielOrdner.Substring(0, this.zielOrdner.Length - 1);
                }

                // Example: roots C:\A and D:\B map the first call's C:\A\ to D:\B\, and a
                // subfolder C:\A\sub to D:\B\sub.
                var zielordner = quellordner.Replace(this.quellOrdner, this.zielOrdner);

                // erzeugen
                if ((this.job.RichtungsArt == Klassen.Richtung.QuelleInZiel || (this.job.RichtungsArt == Klassen.Richtung.ZielInQuelle && this.job.Synchronisierungsart == Klassen.Synchronisierungsart.ZielInQuelleKopieren)) && !Directory.Exists(zielordner))
                {
                    // A missing counterpart folder is created on the forward pass in every mode,
                    // and on the reverse pass only in ZielInQuelleKopieren mode, where it is
                    // created on the job's source side.
                    var aktionInfo = new Klassen.AktionInfo { Aktion = Klassen.Aktionen.OrdnerErzeugt, Quelle = quellordner, Quelldatum = Klassen.Dateioperationen.Stempel(new DirectoryInfo(quellordner).CreationTime), Quellgroesse = "-", Zielgroesse = "-", Job = this.job, Richtung = this.job.Richtung, Ziel = zielordner, BinOrdner = true };

                    // access denied
                    if (!this.ZugriffAufOrdnerErlaubt(quellordner))
                    {
                        // A folder whose access list cannot be read is listed as an access error,
                        // and its contents are not walked.
                        var aktionInfoFehler = new Klassen.AktionInfo { Aktion = Klassen.Aktionen.FehlerOrdnerZugriff, Quelle = quellordner, Fehler = this.texte.KeinZugriff, Job = this.job, Richtung = this.job.Richtung };
                        this.ergebnisAnzahl.ZugriffsFehler++;
                        this.EinzelErgebnisEintragen(aktionInfoFehler);
                        return;
                    }

                    // In a preview the folder is only listed; a real run creates it before
                    // listing.
                    if (!this.nurVorschau)
                    {
                        Klassen.Dateioperationen.OrdnerErzeugen(aktionInfo, this.ergebnisAnzahl);
                    }

                    this.EinzelErgebnisEintragen(aktionInfo);
                }

                // löschen
                if (this.job.RichtungsArt == Klassen.Richtung.ZielInQuelle && this.job.Synchronisierungsart == Klassen.Synchronisierungsart.ÜberschussLoeschen)
                {
                    // On the reverse pass in ÜberschussLoeschen mode, a folder with no counterpart
                    // on the job's source side is handed to OrdnerLoeschen as one action. Each
                    // entry it returns is listed, and the walk does not descend into it.
                    if (!Directory.Exists(zielordner))
                    {
                        var aktionInfoOrdner = new Klassen.AktionInfo();
                        aktionInfoOrdner.Ziel = quellordner;
                        aktionInfoOrdner.Job = this.job;
                        aktionInfoOrdner.Quelle = quellordner;
                        aktionInfoOrdner.Aktion = Klassen.Aktionen.OrdnerGeloescht;
                        aktionInfoOrdner.Richtung = this.job.Richtung;
                        // OrdnerLoeschen receives the shared counters and returns the entries to
                        // show.
                        var ergebnisListe = Klassen.Dateioperationen.OrdnerLoeschen(aktionInfoOrdner, this.ergebnisAnzahl);
                        foreach (var info in ergebnisListe)
                        {
                            this.EinzelErgebnisEintragen(info);
                        }

                        return;
                    }
                }

                // The walk is depth-first: subfolders are processed before the files of this
                // folder, and each file path is shown in the status line before it is handled.
                foreach (var folder in Directory.EnumerateDirectories(quellordner)) { this.OrdnerVerarbeiten(folder); }

                // Files
                foreach (var file in Directory.EnumerateFiles(quellordner)) { this.backgroundWorkerAusfuehren.ReportProgress(Progress_LabelRefresh, file); this.DateiVerarbeiten(file); }
            }
            catch (Exception ex)
            {
                // Any exception while handling this folder or its contents ends as one
                // access-error entry for the folder. Files and subfolders not yet reached in it
                // are skipped.
                var info = new Klassen.AktionInfo { Aktion = Klassen.Aktionen.FehlerOrdnerZugriff, Quelle = quellordner, Fehler = ex.Message, Job = this.job, Richtung = this.job.Richtung };
                this.ergebnisAnzahl.ZugriffsFehler++;
                this.EinzelErgebnisEintragen(info);
            }
        }

        /// <summary>
        /// Checks folder filtering rules to determine whether it is relevant for synchronization.
        /// </summary>
        private bool OrdnerIstRelevant(string ordnerInfo)
        {
            // Windows überspringen, Mülle
            if (ordnerInfo.Contains("System Volume Information") || ordnerInfo.Contains("Recycle.Bin")) return false;

            // The system folder names are matched anywhere in the path, so such a folder is
            // skipped at any depth. In mode Alle every other folder is relevant.
            if (this.job.UnterordnerModus == Klassen.OrdnerRelevanz.Alle)
            {
                return true;
            }

            // Nicht gelisteter Ordner wird andersrum behandelt als Datei :)
            if (this.job.UnterordnerModus == Klassen.OrdnerRelevanz.Auswahl)
            {
                // An excluded folder matches either by its full path or by its path relative to
                // the roots.
                if (this.job.Ausschluss.Contains(ordnerInfo))
                {
                    return false;
                }

                foreach (string ausschluss in this.job.Ausschluss)
                {
                    // Example on the forward pass: exclusion D:\B\tmp with Ziel D:\B\ gives tmp,
                    // and folder C:\A\tmp with Quelle C:\A\ also gives tmp, so the folder is
                    // skipped.
                    string z = ausschluss.Replace(this.job.Ziel, string.Empty);
                    string q = ordnerInfo.Replace(this.job.Quelle, string.Empty);
                    if (z == q)
                    {
                        return false;
                    }
                }

                return true;
            }

            return true;
        }

        /// <summary>
        /// Checks file filtering rules to determine whether it is relevant for synchronization.
        /// </summary>
        private bool DateiIstRelevant(string datei)
        {
            // With mode Alle every file counts, and no FileInfo is built.
            if (this.job.DateiModus == Klassen.DateiRelevanz.Alle)
            {
                return true;
            }

            var dateiInfo = new FileInfo(datei);
            if (this.job.DateiModus == Klassen.DateiRelevanz.Negativ)
            {
                // Extensions are compared in lower case without the dot: Photo.JPG gives jpg. In
                // the negative mode a listed extension excludes the file; a file without an
                // extension gives an empty string.
                return !this.job.DateifilterListeNegativ.Contains(dateiInfo.Extension.ToLower().Replace(".", string.Empty));
            }

            // In the positive mode only listed extensions count. Any other mode lets every file
            // through.
            return this.job.DateiModus != Klassen.DateiRelevanz.Positiv || this.job.DateifilterListePositiv.Contains(dateiInfo.Extension.ToLower().Replace(".", string.Empty));
        }                           

        /// <summary>
        /// In preview mode, compares last write time and file size of source and target to determine whether to add copy actions as list entry.
        /// In full execution, executes copy/create operations and adds the resulting entry to the list.
        /// </summary>
        private void DateiErzeugenOderKopieren(string quellDatei, string zielDatei)
        {
            // info stays null when nothing needs to be done, and nothing is listed.
            Klassen.AktionInfo info = null;

            // im Vorschaumodus kein Kopieren, sondern nur Listeintrag
            if (this.job.Vorschau)                
            {
                // existiert Zieldatei noch nicht -> erzeugen
                if (!Directory.Exists(Path.GetDirectoryName(zielDatei)) || !this.IstDateiVorhanden(zielDatei))
                {
                    // In a preview a missing target folder or file gives a create entry. The
                    // counter is raised here, because no DateiKopieren runs in a preview.
                    info = new Klassen.AktionInfo { Aktion = Klassen.Aktionen.DateiErzeugt, Quelle = quellDatei, Ziel = zielDatei, Quelldatum = Klassen.Dateioperationen.Stempel(File.GetLastWriteTime(quellDatei)), Quellgroesse = Klassen.Dateioperationen.Groesse(quellDatei), Zielgroesse = "-", Job = this.job, Richtung = this.job.Richtung };
                    this.ergebnisAnzahl.Erzeugt++;
                }
                else
                {
                    // existiert schon - Vergleich durchführen
                    if (Klassen.Dateioperationen.Vergleichen(this.job, quellDatei, zielDatei))
                    {
                        // An existing target is listed for update only when
                        // Dateioperationen.Vergleichen returns true for this job; otherwise
                        // nothing is listed.
                        info = new Klassen.AktionInfo { Aktion = Klassen.Aktionen.DateiKopiert, Quelle = quellDatei, Ziel = zielDatei, Quelldatum = Klassen.Dateioperationen.Stempel(File.GetLastWriteTime(quellDatei)), Zieldatum = Klassen.Dateioperationen.Stempel(File.GetLastWriteTime(zielDatei)), Quellgroesse = Klassen.Dateioperationen.Groesse(quellDatei), Zielgroesse = Klassen.Dateioperationen.Groesse(zielDatei), Job = this.job, Richtung = this.job.Richtung };
                        this.ergebnisAnzahl.Kopiert++;
                    }
                }
            }
            else
            {
                // richtiges Kopieren
                info = new Klassen.AktionInfo { Quelle = quellDatei, Ziel = zielDatei, Richtung = this.job.Richtung, Job = this.job, Aktion = Klassen.Aktionen.Nop };

                // existiert Datei noch nicht -> erzeugen
                if (!Directory.Exists(Path.GetDirectoryName(zielDatei)) || !this.IstDateiVorhanden(zielDatei))
                {
                    // In a real run the entry starts as Nop. DateiKopieren replaces the action
                    // with a success or failure, while a file that needs no update stays Nop and
                    // is not listed.
                    this.DateiKopieren(info, true);
                }
                else
                {
                    // existiert -> aktualisieren
                    if (Klassen.Dateioperationen.Vergleichen(this.job, quellDatei, zielDatei))
                    {
                        this.DateiKopieren(info, false);
                    }
                }
            }

            if (info != null && info.Aktion != Klassen.Aktionen.Nop)
            {
                this.EinzelErgebnisEintragen(info);
            }
        }

        /// <summary>
        /// Checks whether a file can be accessed by attempting to read its last write time.
        /// </summary>
        private bool IstZugriffMoeglich(string datei)
        {
            // Only an access denial returns false. Other exceptions, such as an invalid path,
            // reach the caller's catch.
            try
            {
                File.GetLastWriteTime(datei);
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks whether a file exists by reading its last write time and verifying the year is greater than 1800.
        /// </summary>
        private bool IstDateiVorhanden(string datei)
        {
            // File.GetLastWriteTime does not throw for a missing file; it returns a date in 1601,
            // so any year after 1800 means the file exists. A denied access counts as present,
            // which lets DateiKopieren report it as an access failure instead of a vanished file.
            try
            {
                DateTime zeit = File.GetLastWriteTime(datei);
                return zeit.Year > 1800;
            }
            catch (UnauthorizedAccessException)
            {
                return true;
            }
        }

        /// <summary>
        /// Processes a source file and determines what synchronization action is needed based on job configuration.
        /// </summary>
        private void DateiVerarbeiten(string quelldatei)
        {
            // A cancel is checked before each file as well as before each folder.
            if (this.backgroundWorkerAusfuehren != null && this.backgroundWorkerAusfuehren.CancellationPending)
            {
                return;
            }

            string zieldatei = null;

            try
            {
                // Dateifilter greift?
                if (!this.DateiIstRelevant(quelldatei))
                {
                    return;
                }

                // Both roots end with a backslash, so the replacement maps a file onto the same
                // relative place on the other side. On the reverse pass the roots are swapped, so
                // target files map back to source paths.
                zieldatei = quelldatei.Replace(this.job.Quelle, this.job.Ziel);

                // Touch
                if (this.job.Synchronisierungsart == Klassen.Synchronisierungsart.Touch)
                {
                    // Touch mode creates and copies nothing: only files present on both sides are
                    // considered, and a file missing on the target is ignored.
                    if (this.IstDateiVorhanden(zieldatei))
                    {
                        var quellInfo = new FileInfo(quelldatei);
                        var zielInfo = new FileInfo(zieldatei);

                        // Times are rebuilt without milliseconds, so they are compared to the
                        // second. Example: 10:00:05.900 and 10:00:05.100 count as equal, and no
                        // touch happens.
                        var zeitQ = new DateTime(quellInfo.LastWriteTime.Year, quellInfo.LastWriteTime.Month, quellInfo.LastWriteTime.Day, quellInfo.LastWriteTime.Hour, quellInfo.LastWriteTime.Minute, quellInfo.LastWriteTime.Second);
                        var zeitZ = new DateTime(zielInfo.LastWriteTime.Year, zielInfo.LastWriteTime.Month, zielInfo.LastWriteTime.Day, zielInfo.LastWriteTime.Hour, zielInfo.LastWriteTime.Minute, zielInfo.LastWriteTime.Second);

                        if (zeitQ != zeitZ)
                        {
                            // With the size option on, only files of equal length are touched;
                            // without it, any time difference is enough.
                            if (!this.job.Groesse || (this.job.Groesse && quellInfo.Length == zielInfo.Length))
                            {
                                var info = new Klassen.AktionInfo { Quelle = quelldatei, Ziel = zieldatei, Richtung = this.job.Richtung, Job = this.job };
                                Klassen.Dateioperationen.DateiTatschen(info, this.ergebnisAnzahl);
                                this.EinzelErgebnisEintragen(info);
                            }
                        }
                    }

                    return;
                }

                // ignorieren
                if (this.job.RichtungsArt == Klassen.Richtung.ZielInQuelle && this.job.Synchronisierungsart == Klassen.Synchronisierungsart.Ignorieren && !this.IstDateiVorhanden(zieldatei))
                {
                    // On the reverse pass in Ignorieren mode, a file that exists only on the
                    // target side is left alone. A file on both sides falls through to the
                    // comparison below.
                    return;
                }

                // On the reverse pass in ÜberschussLoeschen mode, a file that exists only on the
                // target side goes to DateiLoeschen and is listed.
                if (this.job.RichtungsArt == Klassen.Richtung.ZielInQuelle && this.job.Synchronisierungsart == Klassen.Synchronisierungsart.ÜberschussLoeschen && !this.IstDateiVorhanden(zieldatei))
                {
                    var info = new Klassen.AktionInfo { Quelle = quelldatei, Ziel = zieldatei, Richtung = this.job.Richtung, Job = this.job };
                    Klassen.Dateioperationen.DateiLoeschen(info, this.ergebnisAnzahl);
                    this.EinzelErgebnisEintragen(info);
                    return;
                }

                // in anderen Fäller Erzeugen oder Kopieren
                this.DateiErzeugenOderKopieren(quelldatei, zieldatei);
            }
            catch (Exception ex)
            {
                // Any exception for this file becomes an access-error entry with both paths and
                // the exception message, and the walk goes on with the next file.
                var info = new Klassen.AktionInfo { Aktion = Klassen.Aktionen.FehlerDateiZugriff, Quelle = quelldatei, Ziel = zieldatei, Fehler = ex.Message, Richtung = this.job.Richtung, Job = this.job };
                this.ergebnisAnzahl.ZugriffsFehler++;
                this.EinzelErgebnisEintragen(info);
            }
        }

        /// <summary>
        /// Shows the retry and select context menu for results list selection actions.
        /// </summary>
        private void knopfSelect_Click(object sender, EventArgs e)
        {
            // The results list takes focus so the menu's actions work on it.
            this.listViewErgebnisse.Focus();
            // The menu opens at a screen point built from the form's and the button's position
            // plus fixed offsets.
            var position = new Point(this.Left + this.knopfSelect.Left + 8, this.Top + this.knopfSelect.Top + 60);
            this.retryMenu.Show(position);
            // The pointer is moved 5 pixels inside the opened menu, so it rests on the first
            // entry.
            SetCursorPos(position.X + 5, position.Y + 5);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The order of listViewErgebnisse.Columns.AddRange fixes the indices used
        /// throughout: 0 action, 1 direction, 2 source date, 3 target date, 4 source size, 5 target
        /// size, 6 path, 7 the "*" header. Only the select button's Click, FormClosing and Resize
        /// are wired here; the other handlers are attached in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FormMain));
            this.listViewJobs = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.listViewErgebnisse = new ListView();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader8 = new ColumnHeader();
            this.columnHeader7 = new ColumnHeader();
            this.columnHeader9 = new ColumnHeader();
            this.labelDatei = new Label();
            this.panelDatei = new Panel();
            this.labelFortschrittDatei = new Label();
            this.panelGesamt = new Panel();
            this.labelFortschrittGesamt = new Label();
            this.knopfKopieren = new Klassen.Knopf();
            this.knopfSprache = new Klassen.Knopf();
            this.knopfSelect = new Klassen.Knopf();
            this.knopfRefresh = new Klassen.Knopf();
            this.knopfInfo = new Klassen.Knopf();
            this.fortschrittDatei = new Klassen.Fortschritt();
            this.fortschrittGesamt = new Klassen.Fortschritt();
            this.knopfHilfe = new Klassen.Knopf();
            this.knopfAuswahl = new Klassen.Knopf();
            this.knopfVorschau = new Klassen.Knopf();
            this.knopfProtokoll = new Klassen.Knopf();
            this.knopfStart = new Klassen.Knopf();
            this.knopfLoeschen = new Klassen.Knopf();
            this.knopfAendern = new Klassen.Knopf();
            this.knopfNeu = new Klassen.Knopf();
            this.panelDatei.SuspendLayout();
            this.panelGesamt.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewJobs
            // 
            this.listViewJobs.AllowDrop = true;
            this.listViewJobs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.listViewJobs.BackColor = SystemColors.Window;
            this.listViewJobs.CheckBoxes = true;
            this.listViewJobs.Columns.AddRange(new ColumnHeader[] { this.columnHeader1 });
            this.listViewJobs.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.listViewJobs.FullRowSelect = true;
            this.listViewJobs.HeaderStyle = ColumnHeaderStyle.None;
            this.listViewJobs.HideSelection = false;
            this.listViewJobs.Location = new Point(12, 53);
            this.listViewJobs.MultiSelect = false;
            this.listViewJobs.Name = "listViewJobs";
            this.listViewJobs.ShowItemToolTips = true;
            this.listViewJobs.Size = new Size(382, 677);
            this.listViewJobs.TabIndex = 5;
            this.listViewJobs.UseCompatibleStateImageBehavior = false;
            this.listViewJobs.View = View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Quelle";
            this.columnHeader1.Width = 182;
            // 
            // listViewErgebnisse
            // 
            this.listViewErgebnisse.AllowColumnReorder = true;
            this.listViewErgebnisse.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listViewErgebnisse.BackColor = SystemColors.Window;
            this.listViewErgebnisse.BorderStyle = BorderStyle.FixedSingle;
            this.listViewErgebnisse.CausesValidation = false;
            this.listViewErgebnisse.CheckBoxes = true;
            this.listViewErgebnisse.Columns.AddRange(new ColumnHeader[] { this.columnHeader2, this.columnHeader4, this.columnHeader5, this.columnHeader6, this.columnHeader3, this.columnHeader8, this.columnHeader7, this.columnHeader9 });
            this.listViewErgebnisse.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.listViewErgebnisse.FullRowSelect = true;
            this.listViewErgebnisse.HideSelection = false;
            this.listViewErgebnisse.Location = new Point(401, 53);
            this.listViewErgebnisse.MultiSelect = false;
            this.listViewErgebnisse.Name = "listViewErgebnisse";
            this.listViewErgebnisse.ShowItemToolTips = true;
            this.listViewErgebnisse.Size = new Size(1016, 677);
            this.listViewErgebnisse.TabIndex = 11;
            this.listViewErgebnisse.UseCompatibleStateImageBehavior = false;
            this.listViewErgebnisse.View = View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Aktion";
            this.columnHeader2.Width = 85;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Richtung";
            this.columnHeader4.Width = 87;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Quelldatum";
            this.columnHeader5.Width = 83;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Zieldatum";
            this.columnHeader6.Width = 78;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Quellgröße";
            this.columnHeader3.TextAlign = HorizontalAlignment.Right;
            this.columnHeader3.Width = 86;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Zielgröße";
            this.columnHeader8.TextAlign = HorizontalAlignment.Right;
            this.columnHeader8.Width = 81;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Datei/Ordner";
            this.columnHeader7.Width = 180;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "*";
            this.columnHeader9.Width = 19;
            // 
            // labelDatei
            // 
            this.labelDatei.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.labelDatei.BackColor = Color.Transparent;
            this.labelDatei.BorderStyle = BorderStyle.FixedSingle;
            this.labelDatei.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelDatei.Location = new Point(11, 739);
            this.labelDatei.Name = "labelDatei";
            this.labelDatei.Padding = new Padding(2, 0, 0, 0);
            this.labelDatei.Size = new Size(1406, 30);
            this.labelDatei.TabIndex = 17;
            this.labelDatei.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelDatei
            // 
            this.panelDatei.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.panelDatei.BorderStyle = BorderStyle.FixedSingle;
            this.panelDatei.Controls.Add(this.labelFortschrittDatei);
            this.panelDatei.Location = new Point(1423, 739);
            this.panelDatei.Name = "panelDatei";
            this.panelDatei.Size = new Size(48, 30);
            this.panelDatei.TabIndex = 26;
            // 
            // labelFortschrittDatei
            // 
            this.labelFortschrittDatei.Location = new Point(0, 0);
            this.labelFortschrittDatei.Name = "labelFortschrittDatei";
            this.labelFortschrittDatei.Size = new Size(44, 26);
            this.labelFortschrittDatei.TabIndex = 0;
            this.labelFortschrittDatei.Text = "0%";
            this.labelFortschrittDatei.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panelGesamt
            // 
            this.panelGesamt.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.panelGesamt.BorderStyle = BorderStyle.FixedSingle;
            this.panelGesamt.Controls.Add(this.labelFortschrittGesamt);
            this.panelGesamt.Location = new Point(1477, 739);
            this.panelGesamt.Name = "panelGesamt";
            this.panelGesamt.Size = new Size(48, 30);
            this.panelGesamt.TabIndex = 27;
            // 
            // labelFortschrittGesamt
            // 
            this.labelFortschrittGesamt.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelFortschrittGesamt.Location = new Point(0, 0);
            this.labelFortschrittGesamt.Name = "labelFortschrittGesamt";
            this.labelFortschrittGesamt.Size = new Size(44, 26);
            this.labelFortschrittGesamt.TabIndex = 0;
            this.labelFortschrittGesamt.Text = "0";
            this.labelFortschrittGesamt.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // knopfKopieren
            // 
            this.knopfKopieren.Enabled = false;
            this.knopfKopieren.FlatStyle = FlatStyle.Flat;
            this.knopfKopieren.Location = new Point(245, 12);
            this.knopfKopieren.Name = "knopfKopieren";
            this.knopfKopieren.Size = new Size(72, 30);
            this.knopfKopieren.TabIndex = 3;
            this.knopfKopieren.Text = "&Kopieren";
            this.knopfKopieren.UseVisualStyleBackColor = true;
            // 
            // knopfSprache
            // 
            this.knopfSprache.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.knopfSprache.FlatStyle = FlatStyle.Flat;
            this.knopfSprache.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.knopfSprache.Location = new Point(1367, 12);
            this.knopfSprache.Name = "knopfSprache";
            this.knopfSprache.Size = new Size(48, 30);
            this.knopfSprache.TabIndex = 12;
            this.knopfSprache.Text = "E";
            this.knopfSprache.UseVisualStyleBackColor = true;
            // 
            // knopfSelect
            // 
            this.knopfSelect.Enabled = false;
            this.knopfSelect.FlatStyle = FlatStyle.Flat;
            this.knopfSelect.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.knopfSelect.Location = new Point(667, 12);
            this.knopfSelect.Name = "knopfSelect";
            this.knopfSelect.Size = new Size(24, 30);
            this.knopfSelect.TabIndex = 10;
            this.knopfSelect.Text = "!";
            this.knopfSelect.UseVisualStyleBackColor = true;
            this.knopfSelect.Click += this.knopfSelect_Click;
            // 
            // knopfRefresh
            // 
            this.knopfRefresh.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.knopfRefresh.FlatAppearance.BorderSize = 0;
            this.knopfRefresh.FlatStyle = FlatStyle.Flat;
            this.knopfRefresh.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.knopfRefresh.Image = (Image)resources.GetObject("knopfRefresh.Image");
            this.knopfRefresh.Location = new Point(356, 699);
            this.knopfRefresh.Name = "knopfRefresh";
            this.knopfRefresh.Size = new Size(36, 29);
            this.knopfRefresh.TabIndex = 6;
            this.knopfRefresh.UseVisualStyleBackColor = true;
            // 
            // knopfInfo
            // 
            this.knopfInfo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.knopfInfo.FlatStyle = FlatStyle.Flat;
            this.knopfInfo.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.knopfInfo.Location = new Point(1423, 12);
            this.knopfInfo.Name = "knopfInfo";
            this.knopfInfo.Size = new Size(48, 30);
            this.knopfInfo.TabIndex = 13;
            this.knopfInfo.Text = "I";
            this.knopfInfo.UseVisualStyleBackColor = true;
            // 
            // fortschrittDatei
            // 
            this.fortschrittDatei.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.fortschrittDatei.FarbeHinten = Color.Transparent;
            this.fortschrittDatei.FarbeLauf = Color.LightGray;
            this.fortschrittDatei.Horizontal = false;
            this.fortschrittDatei.Location = new Point(1423, 53);
            this.fortschrittDatei.Maximum = 100L;
            this.fortschrittDatei.Name = "fortschrittDatei";
            this.fortschrittDatei.Rahmen = true;
            this.fortschrittDatei.Size = new Size(48, 687);
            this.fortschrittDatei.TabIndex = 18;
            this.fortschrittDatei.Value = 0F;
            // 
            // fortschrittGesamt
            // 
            this.fortschrittGesamt.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.fortschrittGesamt.FarbeHinten = Color.Transparent;
            this.fortschrittGesamt.FarbeLauf = Color.LightGray;
            this.fortschrittGesamt.Horizontal = false;
            this.fortschrittGesamt.Location = new Point(1477, 53);
            this.fortschrittGesamt.Maximum = 100L;
            this.fortschrittGesamt.Name = "fortschrittGesamt";
            this.fortschrittGesamt.Rahmen = true;
            this.fortschrittGesamt.Size = new Size(48, 687);
            this.fortschrittGesamt.TabIndex = 19;
            this.fortschrittGesamt.Value = 0F;
            // 
            // knopfHilfe
            // 
            this.knopfHilfe.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.knopfHilfe.AutoSize = true;
            this.knopfHilfe.FlatStyle = FlatStyle.Flat;
            this.knopfHilfe.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.knopfHilfe.Location = new Point(1477, 12);
            this.knopfHilfe.Name = "knopfHilfe";
            this.knopfHilfe.Size = new Size(48, 30);
            this.knopfHilfe.TabIndex = 14;
            this.knopfHilfe.Text = "?";
            this.knopfHilfe.UseVisualStyleBackColor = true;
            // 
            // knopfAuswahl
            // 
            this.knopfAuswahl.Enabled = false;
            this.knopfAuswahl.FlatStyle = FlatStyle.Flat;
            this.knopfAuswahl.Location = new Point(583, 12);
            this.knopfAuswahl.Name = "knopfAuswahl";
            this.knopfAuswahl.Size = new Size(85, 30);
            this.knopfAuswahl.TabIndex = 9;
            this.knopfAuswahl.Text = "Aus&wahl";
            this.knopfAuswahl.UseVisualStyleBackColor = true;
            // 
            // knopfVorschau
            // 
            this.knopfVorschau.Enabled = false;
            this.knopfVorschau.FlatStyle = FlatStyle.Flat;
            this.knopfVorschau.Location = new Point(492, 12);
            this.knopfVorschau.Name = "knopfVorschau";
            this.knopfVorschau.Size = new Size(85, 30);
            this.knopfVorschau.TabIndex = 8;
            this.knopfVorschau.Text = "&Vorschau";
            this.knopfVorschau.UseVisualStyleBackColor = true;
            // 
            // knopfProtokoll
            // 
            this.knopfProtokoll.FlatStyle = FlatStyle.Flat;
            this.knopfProtokoll.Location = new Point(322, 12);
            this.knopfProtokoll.Name = "knopfProtokoll";
            this.knopfProtokoll.Size = new Size(72, 30);
            this.knopfProtokoll.TabIndex = 4;
            this.knopfProtokoll.Text = "&Protokoll";
            this.knopfProtokoll.UseVisualStyleBackColor = true;
            // 
            // knopfStart
            // 
            this.knopfStart.Enabled = false;
            this.knopfStart.FlatStyle = FlatStyle.Flat;
            this.knopfStart.Location = new Point(401, 12);
            this.knopfStart.Name = "knopfStart";
            this.knopfStart.Size = new Size(85, 30);
            this.knopfStart.TabIndex = 7;
            this.knopfStart.Text = "&Ausführen";
            this.knopfStart.UseVisualStyleBackColor = true;
            // 
            // knopfLoeschen
            // 
            this.knopfLoeschen.Enabled = false;
            this.knopfLoeschen.FlatStyle = FlatStyle.Flat;
            this.knopfLoeschen.Location = new Point(168, 12);
            this.knopfLoeschen.Name = "knopfLoeschen";
            this.knopfLoeschen.Size = new Size(72, 30);
            this.knopfLoeschen.TabIndex = 2;
            this.knopfLoeschen.Text = "&Löschen";
            this.knopfLoeschen.UseVisualStyleBackColor = true;
            // 
            // knopfAendern
            // 
            this.knopfAendern.Enabled = false;
            this.knopfAendern.FlatStyle = FlatStyle.Flat;
            this.knopfAendern.Location = new Point(90, 12);
            this.knopfAendern.Name = "knopfAendern";
            this.knopfAendern.Size = new Size(72, 30);
            this.knopfAendern.TabIndex = 1;
            this.knopfAendern.Text = "&Ändern";
            this.knopfAendern.UseVisualStyleBackColor = true;
            // 
            // knopfNeu
            // 
            this.knopfNeu.FlatStyle = FlatStyle.Flat;
            this.knopfNeu.Location = new Point(12, 12);
            this.knopfNeu.Name = "knopfNeu";
            this.knopfNeu.Size = new Size(72, 30);
            this.knopfNeu.TabIndex = 0;
            this.knopfNeu.Text = "&Neu";
            this.knopfNeu.UseVisualStyleBackColor = true;
            // 
            // FormMain
            // 
            this.ClientSize = new Size(1537, 780);
            this.Controls.Add(this.knopfKopieren);
            this.Controls.Add(this.knopfSprache);
            this.Controls.Add(this.knopfSelect);
            this.Controls.Add(this.knopfRefresh);
            this.Controls.Add(this.knopfInfo);
            this.Controls.Add(this.panelGesamt);
            this.Controls.Add(this.panelDatei);
            this.Controls.Add(this.fortschrittDatei);
            this.Controls.Add(this.fortschrittGesamt);
            this.Controls.Add(this.labelDatei);
            this.Controls.Add(this.knopfHilfe);
            this.Controls.Add(this.listViewErgebnisse);
            this.Controls.Add(this.knopfAuswahl);
            this.Controls.Add(this.knopfVorschau);
            this.Controls.Add(this.knopfProtokoll);
            this.Controls.Add(this.knopfStart);
            this.Controls.Add(this.knopfLoeschen);
            this.Controls.Add(this.knopfAendern);
            this.Controls.Add(this.knopfNeu);
            this.Controls.Add(this.listViewJobs);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MinimumSize = new Size(988, 544);
            this.Name = "FormMain";
            this.SizeGripStyle = SizeGripStyle.Show;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Sync.It";
            this.FormClosing += this.MainForm_FormClosing;
            this.Resize += this.MainForm_Resize;
            this.panelDatei.ResumeLayout(false);
            this.panelGesamt.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
