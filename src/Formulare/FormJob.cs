/*
 * Edits a copy of a sync job in a dialog. The path boxes, mode and filter options write straight
 * into the Job field as the user changes them, and OK is enabled only while ButtonsChecken finds
 * the entries usable. The constructor sets some control values before their handlers are attached
 * and some after, so that only chosen handlers run while loading. One BackgroundWorker fills a
 * folder tree of the source lazily, using placeholder child nodes for subfolders not yet loaded.
 * When the top level is loaded, a second worker replays the stored exclusions so their nodes show
 * unchecked and struck out. The noChecker flag keeps check changes made by code from editing
 * Job.Ausschluss.
 */
using SyncIt.Klassen;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace SyncIt.Formulare
{
  public partial class FormJob : Form
  {
    #region Felder

    /// <summary>
    /// Working copy that every handler writes to. The form reads the passed job only to fill
    /// controls and never assigns to it, so the edited settings are available from this field after
    /// the dialog closes.
    /// </summary>
    public Job Job;

    private readonly ToolTip tooltip = new ToolTip();

    /// <summary>
    /// Lists the subfolders of the node in wurzel. A new instance is created for each load by
    /// WorkerStarten.
    /// </summary>
    private BackgroundWorker backgroundWorker;
    /// <summary>
    /// Runs once after the source root is filled and reports each stored exclusion so it can be
    /// marked in the tree on the UI thread.
    /// </summary>
    private BackgroundWorker backgroundWorkerAusnahmen;
    /// <summary>
    /// The node whose children are being loaded: the source root, or a node the user is expanding.
    /// DoWork and RunWorkerCompleted both read it.
    /// </summary>
    private TreeNode wurzel;
    /// <summary>
    /// Source path at the last LostFocus. A new tree is built only when the box is left with a
    /// different path, compared without regard to case.
    /// </summary>
    private string letzterQuellOrdner = "Jo Men";
    /// <summary>
    /// While true, treeView_AfterCheck returns at once, so check states set by code do not add or
    /// remove exclusions.
    /// </summary>
    private bool noChecker;

    /// <summary>
    /// Appended to a progress string when the reported folder has subfolders of its own. It is
    /// removed before the string is split at '@'.
    /// </summary>
    private const string marker = "xxxQRZxxxAlphaxxx";
    /// <summary>
    /// Sub-mode (delete, copy back, ignore) to restore when the user leaves Touch for
    /// Synchronisieren. It is never Touch itself.
    /// </summary>
    private Synchronisierungsart letzteSyncArt;

    #endregion Felder

    /* Job Konstruktor
	 * 
	 */

    #region Konstruktor

    public FormJob(Job job, Sprachen sprache)
    {
      InitializeComponent();

      letzteSyncArt = Synchronisierungsart.ZielInQuelleKopieren;
      // From here on, every change goes to the clone.
      Job = job.Clone();

      // nicht mehr existente Ordner aus den Ausnahmen entfernen
      foreach (var o in (from o in Job.Ausschluss where !Directory.Exists(o) select o).ToList()) Job.Ausschluss.Remove(o);

      // bei Synchronisierungsart == Touch wird die letzte Synchronisierungsart auf ZielInQuelleKopieren gestellt,
      // damit beim Wechsel zurück auf Synchronisieren eine gültige Auswahl vorhanden ist.

      letzteSyncArt = Job.Synchronisierungsart == Synchronisierungsart.Touch ?
        Synchronisierungsart.ZielInQuelleKopieren :
        Job.Synchronisierungsart;

      // TextBoxen Events abonnieren
      textBoxBezeichnung.TextChanged += textBoxBezeichnung_TextChanged;
      // These handlers are attached before the text is set, so the three assignments below already
      // write Job, color the path boxes and set the window title. LostFocus does not fire from
      // setting Text.
      textBoxQuelle.LostFocus += textBoxQuelle_LostFocus;
      textBoxQuelle.TextChanged += TextBoxQuelle_TextChanged;
      textBoxZiel.TextChanged += textBoxZiel_TextChanged;
      textBoxZiel.LostFocus += TextBoxZiel_LostFocus;

      textBoxBezeichnung.Text = job.Bezeichnung;
      textBoxQuelle.Text = job.Quelle;
      textBoxZiel.Text = job.Ziel;

      // The tolerance values are set before CheckToleranz_CheckedChanged is attached. Otherwise
      // checking the box would move focus to the seconds box, and clearing it would reset the
      // value.
      checkToleranz.Checked = Job.Toleranz != 0;
      textBoxSekunden.Enabled = Job.Toleranz != 0;
      checkBoxDaylight.Checked = Job.Daylight;
      textBoxSekunden.Text = Job.Toleranz.ToString();
      checkToleranz.CheckedChanged += CheckToleranz_CheckedChanged;

      // Set before attaching the handlers. The values already match Job, so nothing needs writing
      // back.
      checkBoxProtokollieren.Checked = job.Protokollieren;
      checkBoxLoeschen.Checked = job.Reinigen;

      checkBoxProtokollieren.CheckedChanged += checkBoxProtokollieren_CheckedChanged;
      checkBoxLoeschen.CheckedChanged += checkBoxLöschen_CheckedChanged;

      // The filter texts are filled before their TextChanged handlers exist, so the lists in Job
      // are not rebuilt from the joined strings.
      textBoxDateifilterPositiv.Text = job.DateifilterListePositiv.AlsKommaString();
      textBoxDateifilterNegativ.Text = job.DateifilterListeNegativ.AlsKommaString();

      SpracheSetzen(sprache);

      // Checkbox Daylight Events abonnieren
      textBoxSekunden.KeyPress += textBoxSekunden_KeyPress;
      textBoxSekunden.LostFocus += textBoxSekunden_LostFocus;
      checkBoxDaylight.CheckedChanged += checkBoxDaylight_CheckedChanged;
      checkGroesse.CheckedChanged += CheckGroesse_CheckedChanged;

      // Datenfilterung Events abonnieren
      radioDateiAlle.CheckedChanged += Modus_CheckedChanged;
      radioDateiPositiv.CheckedChanged += Modus_CheckedChanged;
      radioDateiNegativ.CheckedChanged += Modus_CheckedChanged;
      checkOrdner.CheckedChanged += CheckOrdner_CheckedChanged;

      // Textfilter Events abonnieren
      textBoxDateifilterPositiv.TextChanged += textBoxDateiPositiv_TextChanged;
      textBoxDateifilterNegativ.TextChanged += textBoxDateiNegativ_TextChanged;

      knopfQuelle.Click += buttonQuelle_Click;
      knopfZiel.Click += buttonZiel_Click;
      radioZielLoeschen.CheckedChanged += radioButtonZielLöschen_CheckedChanged;
      radioInQuelleKopieren.CheckedChanged += radioButtonInQuelleKopieren_CheckedChanged;
      radioIgnorieren.CheckedChanged += radioButtonIgnorieren_CheckedChanged;
      radioSync.CheckedChanged += RadioSync_CheckedChanged;
      radioTouch.CheckedChanged += RadioTouch_CheckedChanged;

      // The designer starts with radioSync checked, so assigning true raises no event. The
      // explicit call makes sure letzteSyncArt is applied to the three sub-mode radios in every
      // case. For a Touch job, radioTouch's handler runs and the explicit call returns early. That
      // handler also clears tolerance and daylight through their attached handlers.
      radioSync.Checked = job.Synchronisierungsart != Synchronisierungsart.Touch;
      radioTouch.Checked = job.Synchronisierungsart == Synchronisierungsart.Touch;
      RadioSync_CheckedChanged(null, null);

      // Size comparison applies only to Touch jobs. Synchronisieren forces it off. Set after the
      // mode, whose Touch handler turns it on as the default for a new switch to Touch, so a
      // stored Touch job keeps its own setting.
      checkGroesse.Checked = (job.Synchronisierungsart == Synchronisierungsart.Touch && job.Groesse);

      // Zustand setzen:
      // Dateifilter
      radioDateiAlle.Checked = job.DateiModus == DateiRelevanz.Alle;
      radioDateiPositiv.Checked = job.DateiModus == DateiRelevanz.Positiv;
      radioDateiNegativ.Checked = job.DateiModus == DateiRelevanz.Negativ;

      // Ordnerfilter
      checkOrdner.Checked = Job.UnterordnerModus == OrdnerRelevanz.Auswahl;
      treeView.Enabled = checkOrdner.Checked;

      // Called directly because radioDateiAlle is checked by the designer: for an Alle job no
      // radio changes and no event would enable or disable the filter boxes.
      Modus_CheckedChanged(null, null);

      // The root node's key and text are both the source path. Children are found later by that
      // key.
      if (!string.IsNullOrEmpty(Job.Quelle) && DirExists(Job.Quelle))
      {
        letzterQuellOrdner = job.Quelle;

        treeView.Nodes.Clear();
        wurzel = treeView.Nodes.Add(Job.Quelle, Job.Quelle);
        wurzel.Checked = true;

        WorkerStarten();
      }

      // Attached only after the root is checked, so that check does not go through the exclusion
      // logic.
      treeView.AfterCheck += treeView_AfterCheck;
      treeView.BeforeExpand += TreeView_BeforeExpand;
      ButtonsChecken();

      Resize += FormJob_Resize;
      FormJob_Resize(null, null);
      textBoxBezeichnung.SelectionStart = textBoxBezeichnung.TextLength;
    }

    #endregion Konstruktor

    /*
    * I/O
    * 
    */

    #region IO

    private void FormJob_Resize(object sender, EventArgs e)
    {
      // Splits the space left after the label box, its margins and a fixed 147 pixels evenly
      // between the two path boxes. Example: Width 955, label box 122 wide at Left 13, gives dif =
      // 955 - 122 - 26 - 147 = 660 and each path box 330. Each browse button then starts one pixel
      // inside its box, and the arrow label sits 6 pixels after the source button.
      var dif = Width - textBoxBezeichnung.Width - 2 * textBoxBezeichnung.Left - 147;

      textBoxQuelle.Width = dif / 2;
      textBoxZiel.Width = dif / 2;

      textBoxQuelle.Left = textBoxBezeichnung.Width + textBoxBezeichnung.Left + 20;
      knopfQuelle.Left = textBoxQuelle.Left + textBoxQuelle.Width - 1;
      labelPfeil.Left = knopfQuelle.Left + knopfQuelle.Width + 6;
      textBoxZiel.Left = labelPfeil.Width + labelPfeil.Left + 6;
      knopfZiel.Left = textBoxZiel.Left + textBoxZiel.Width - 1;
    }

    private void TextBoxZiel_LostFocus(object sender, EventArgs e)
    {
      // Changing Text here raises TextChanged, which recolors the box and rechecks OK with the
      // slash added.
      if (!textBoxZiel.Text.EndsWith(@"\")) textBoxZiel.Text += @"\";
    }

    private void CheckOrdner_CheckedChanged(object sender, EventArgs e)
    {
      Job.UnterordnerModus = checkOrdner.Checked ? OrdnerRelevanz.Auswahl : OrdnerRelevanz.Alle;
      treeView.Enabled = checkOrdner.Checked;
    }

    private void CheckGroesse_CheckedChanged(object sender, EventArgs e)
    {
      Job.Groesse = checkGroesse.Checked;
    }

    private void CheckToleranz_CheckedChanged(object sender, EventArgs e)
    {
      // Unchecking resets both the box and Job to 0. Checking only moves focus there, because the
      // number reaches Job on textBoxSekunden_LostFocus.
      textBoxSekunden.Enabled = checkToleranz.Checked;
      if (!checkToleranz.Checked)
      {
        textBoxSekunden.Text = @"0";
        Job.Toleranz = 0;
      }
      else textBoxSekunden.Focus();
    }

    private void RadioSync_CheckedChanged(object sender, EventArgs e)
    {
      // Radio buttons raise CheckedChanged on both check and uncheck. Only the newly checked state
      // acts here.
      if (!radioSync.Checked) return;

      Job.Synchronisierungsart = letzteSyncArt;

      radioZielLoeschen.Enabled = true;
      radioInQuelleKopieren.Enabled = true;
      radioIgnorieren.Enabled = true;
      // Each assignment that checks a radio runs that radio's handler, which writes the same sync
      // type and letzteSyncArt again.
      radioZielLoeschen.Checked = Job.Synchronisierungsart == Synchronisierungsart.ÜberschussLoeschen;
      radioInQuelleKopieren.Checked = Job.Synchronisierungsart == Synchronisierungsart.ZielInQuelleKopieren;
      radioIgnorieren.Checked = Job.Synchronisierungsart == Synchronisierungsart.Ignorieren;

      // bei Sync die checkGroesse deaktivieren und auf Defaultwert setzen
      checkGroesse.Checked = false;
      checkGroesse.Enabled = false;
    }

    private void RadioTouch_CheckedChanged(object sender, EventArgs e)
    {
      // This branch runs when Touch loses its check because Synchronisieren was chosen. The
      // seconds box stays disabled until the tolerance box is checked again, since Touch cleared
      // it.
      if (!radioTouch.Checked)
      {
        checkToleranz.Enabled = true;
        textBoxSekunden.Enabled = checkToleranz.Checked;
        checkBoxDaylight.Enabled = true;
        return;
      }

      // The guard keeps a Touch job loaded in the constructor from overwriting letzteSyncArt with
      // Touch.
      if (Job.Synchronisierungsart != Synchronisierungsart.Touch)
        letzteSyncArt = Job.Synchronisierungsart;

      Job.Synchronisierungsart = Synchronisierungsart.Touch;

      radioZielLoeschen.Enabled = false;
      radioInQuelleKopieren.Enabled = false;
      radioIgnorieren.Enabled = false;
      radioZielLoeschen.Checked = false;
      radioInQuelleKopieren.Checked = false;
      radioIgnorieren.Checked = false;

      // Setting these boxes to false also runs their attached handlers, so Job.Toleranz becomes 0
      // and Job.Daylight false.
      checkToleranz.Checked = false;
      checkToleranz.Enabled = false;
      textBoxSekunden.Text = @"0";
      textBoxSekunden.Enabled = false;

      checkBoxDaylight.Checked = false;
      checkBoxDaylight.Enabled = false;

      // bei Touch die checkGroesse aktivieren und Default auf Checked
      checkGroesse.Enabled = true;
      checkGroesse.Checked = true;
    }

    private bool DirExists(string ordner)
    {
      try
      {
        // Any exception from the path check counts as "does not exist", so half-typed or malformed
        // paths just turn the box red.
        return Directory.Exists(ordner);
      }
      catch
      {
        return false;
      }
    }

    private void TextBoxQuelle_TextChanged(object sender, EventArgs e)
    {
      // Red marks a path that does not exist, equals the target, or contains or is contained in
      // it. These tests are case-sensitive, while ButtonsChecken ignores case. Job.Quelle follows
      // every keystroke, but the tree is rebuilt only in textBoxQuelle_LostFocus.
      if (!DirExists(textBoxQuelle.Text) || textBoxQuelle.Text == textBoxZiel.Text ||
          (!string.IsNullOrEmpty(textBoxZiel.Text) &&
           (textBoxQuelle.Text.Contains(textBoxZiel.Text) || textBoxZiel.Text.Contains(textBoxQuelle.Text))))
      {
        textBoxQuelle.BackColor = Color.IndianRed;
        textBoxQuelle.ForeColor = Color.White;
      }
      else
      {
        textBoxQuelle.BackColor = textBoxBezeichnung.BackColor;
        textBoxQuelle.ForeColor = textBoxBezeichnung.ForeColor;
      }

      Job.Quelle = textBoxQuelle.Text;
      ButtonsChecken();
    }

    private void WorkerStarten()
    {
      // The tree and source box stay locked until RunWorkerCompleted, so the root cannot change
      // while folders are being listed.
      treeView.Enabled = false;
      textBoxQuelle.Enabled = false;
      treeView.Cursor = Cursors.WaitCursor;

      // Each load gets a fresh worker with new handler subscriptions, and the previous instance is
      // released.
      backgroundWorker?.Dispose();
      backgroundWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

      backgroundWorker.DoWork += BackgroundWorker_DoWork;
      backgroundWorker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
      backgroundWorker.ProgressChanged += BackgroundWorker_ProgressChanged;

      backgroundWorker.RunWorkerAsync();
    }

    private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      var marked = false;
      var userState = (string)e.UserState;
      if (userState.EndsWith(marker))
      {
        marked = true;
        userState = userState.Replace(marker, string.Empty);
      }
      var teile = userState.Split('@');
      var root = teile[0];
      var folder = teile[1];
      var treffer = treeView.Nodes.Find(root, true);
      if (treffer.Length == 1)
      {
        var knotenWurzel = treffer[0];
        // New children take the check state and font of the node being loaded. Children of an
        // excluded folder therefore arrive unchecked and struck out.
        knotenWurzel.Checked = wurzel.Checked;
        var knoten = knotenWurzel.Nodes.Add(folder, folder.Replace(root, string.Empty).Replace(@"\", string.Empty));
        knoten.Checked = knotenWurzel.Checked;
        knoten.NodeFont = knotenWurzel.Checked
          ? new Font(treeView.Font, FontStyle.Regular)
          : new Font(treeView.Font, FontStyle.Strikeout);
        // The placeholder child gives the node an expand glyph, and TreeView_BeforeExpand replaces
        // it with real subfolders on demand.
        if (marked) knoten.Nodes.Add("Njet", "Njet");
      }
    }

    /// <summary>
    /// Marks an already loaded node as excluded. Returns false when no node or more than one node
    /// has that key, and the caller then loads the path step by step.
    /// </summary>
    private bool KnotenMarkieren(string ordner)
    {
      var treffer = treeView.Nodes.Find(ordner, true);
      if (treffer.Length == 1)
      {
        var knoten = treffer[0];
        knoten.Checked = false;
        knoten.NodeFont = new Font(treeView.Font, FontStyle.Strikeout);
        knoten.EnsureVisible();
        return true;
      }
      return false;
    }

    /// <summary>
    /// Runs for every load. Only the load of the source root, whose FullPath is exactly Job.Quelle,
    /// goes on to replay exclusions. Loads started by expanding a subfolder stop after the unlock.
    /// </summary>
    private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      noChecker = false;
      treeView.Enabled = checkOrdner.Checked;
      textBoxQuelle.Enabled = true;
      treeView.Cursor = Cursors.Arrow;

      wurzel.Expand();

      if (wurzel.FullPath != Job.Quelle) return;

      // noChecker stays true through the replay. Marking nodes therefore leaves Job.Ausschluss
      // untouched while the other worker is enumerating it.
      noChecker = true;
      treeView.Enabled = false;
      textBoxQuelle.Enabled = false;

      backgroundWorkerAusnahmen?.Dispose();
      backgroundWorkerAusnahmen = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

      backgroundWorkerAusnahmen.DoWork += BackgroundWorkerAusnahmen_DoWork;
      backgroundWorkerAusnahmen.RunWorkerCompleted += BackgroundWorkerAusnahmen_RunWorkerCompleted;
      backgroundWorkerAusnahmen.ProgressChanged += BackgroundWorkerAusnahmen_ProgressChanged;

      backgroundWorkerAusnahmen.RunWorkerAsync();
    }

    private void BackgroundWorkerAusnahmen_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      // Runs on the UI thread for each stored exclusion path.
      var ordner = (string)e.UserState;
      if (!KnotenMarkieren(ordner))
        PfadLadenUndMarkieren(ordner);
    }

    private void PfadLadenUndMarkieren(string ordner)
    {
      // Walks from the source down the exclusion path, loading placeholder nodes on the way.
      // Example: source "C:\D\", exclusion "C:\D\A\B" gives segments "A" and "B". Node A's
      // placeholder is replaced by all subfolders of A, checked. At B, which is the target, the
      // placeholder is put back if B has subfolders. Then B, the last node found, is unchecked and
      // struck out.
      ordner = ordner.Replace(Job.Quelle, string.Empty);
      if (ordner.StartsWith(@"\")) ordner = ordner.Substring(1);
      var pfad = ordner.Split('\\');
      TreeNode node = null;
      var basis = Job.Quelle;
      foreach (var p in pfad)
      {
        basis = Path.Combine(basis, p);
        var treffer = treeView.Nodes.Find(basis, true);
        if (treffer.Length != 1) continue;
        node = treffer[0];
        // Nodes without a single placeholder child are already loaded or have no subfolders. They
        // are still kept in node, so the deepest node found is the one marked.
        if (node.Nodes.Count != 1 || node.Nodes[0].Text != "Njet") continue;
        node.Nodes.Clear();
        //Untermutti oder Omma markieren
        if (Path.Combine(Job.Quelle, ordner) != basis)
        {
          foreach (var unterordner in Directory.EnumerateDirectories(basis))
          {
            var child = node.Nodes.Add(unterordner, unterordner.Replace(basis, string.Empty));
            child.Checked = true;
            if (UnterordnerVorhanden(unterordner)) child.Nodes.Add("Njet", "Njet");
          }
        }
        else if (UnterordnerVorhanden(basis)) node.Nodes.Add("Njet", "Njet");
      }
      if (node == null) return;
      node.Checked = false;
      node.NodeFont = new Font(treeView.Font, FontStyle.Strikeout);
      node.EnsureVisible();
    }

    private void BackgroundWorkerAusnahmen_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      noChecker = false;
      treeView.Enabled = checkOrdner.Checked;
      textBoxQuelle.Enabled = true;
    }

    /// <summary>
    /// Runs on the worker thread and only reports. All tree changes happen in the ProgressChanged
    /// handler.
    /// </summary>
    private void BackgroundWorkerAusnahmen_DoWork(object sender, DoWorkEventArgs e)
    {
      foreach (var o in Job.Ausschluss)
        backgroundWorkerAusnahmen.ReportProgress(42, o);
    }

    private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      // The node's FullPath joins the source text, which ends in a backslash, with the child text
      // by another backslash. Replacing the doubled backslash gives the real path, which also
      // equals the child node keys. Example: "C:\D\\Sub" becomes "C:\D\Sub".
      if (string.IsNullOrEmpty(wurzel?.FullPath)) return;
      noChecker = true;
      KnotenEintragen(wurzel.FullPath.Replace(@"\\", @"\"));
    }

    private bool UnterordnerVorhanden(string ordner)
    {
      // A folder that may not be read, such as a protected system folder, shows no subfolders, so
      // filling and marking go on past it.
      try
      {
        return Directory.EnumerateDirectories(ordner).Any();
      }
      catch (UnauthorizedAccessException)
      {
        return false;
      }
    }

    private void KnotenEintragen(string wurzelPfad)
    {
      Thread.Sleep(3);

      if (string.IsNullOrEmpty(wurzelPfad)) return;

      // Only direct subfolders are reported. Deeper levels are listed later, when their node is
      // expanded.
      foreach (var ordner in Directory.EnumerateDirectories(wurzelPfad))
        backgroundWorker.ReportProgress(27, wurzelPfad + "@" + ordner + (UnterordnerVorhanden(ordner) ? marker : string.Empty));
    }

    private void TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
    {
      // A single child with placeholder text means the folder has subfolders not loaded yet. That
      // node becomes the load target, and RunWorkerCompleted expands it once it is filled.
      if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Text == "Njet")
      {
        e.Node.Nodes.Clear();
        wurzel = e.Node;
        WorkerStarten();
      }
    }

    private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
    {
      if (noChecker) return;

      // Only checks made by the user reach this point. A trailing backslash, as on the source
      // root, is cut off so each path is stored in one form.
      var pfad = e.Node.FullPath.Replace(@"\\", @"\");

      // Wenn The Hacken via Klick entfernt wird -> entfernen
      if (!e.Node.Checked)
      {
        e.Node.NodeFont = new Font(treeView.Font, FontStyle.Strikeout);
        if (pfad.EndsWith(@"\")) pfad = pfad.Substring(0, pfad.Length - 1);
        AusschlussEintragen(pfad);
      }
      else // wird ein Hacken via Klick gesetzt > Ausschluss löschen
      {
        e.Node.NodeFont = new Font(treeView.Font, FontStyle.Regular);
        if (pfad.EndsWith(@"\")) pfad = pfad.Substring(0, pfad.Length - 1);

        AusschlussEntfernen(pfad);

        // A checked folder needs all its ancestors included, so they are checked and their
        // exclusions removed. noChecker keeps those ancestor checks from running this handler
        // again and spreading down into their other children.
        noChecker = true;

        var parentNode = e.Node.Parent;
        while (parentNode != null)
        {
          parentNode.Checked = true;
          parentNode.NodeFont = new Font(treeView.Font, FontStyle.Regular);
          AusschlussEntfernen(parentNode.FullPath.Replace(@"\\", @"\"));
          parentNode = parentNode.Parent;
        }

        noChecker = false;
      }

      // A node whose children are only the placeholder has nothing loaded to update. Its children
      // take the node's state when they are loaded.
      if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Text == "Njet")
        return;

      HakenSetzenOderNicht(e.Node.Nodes, e.Node.Checked);
    }

    private void AusschlussEintragen(string eintrag)
    {
      // The entry is trimmed before the duplicate test, so "C:\D\A\" and "C:\D\A" count as the
      // same exclusion.
      if (eintrag.EndsWith(@"\")) eintrag = eintrag.Substring(0, eintrag.Length - 1);
      if (Job.Ausschluss.Contains(eintrag)) return;
      Job.Ausschluss.Add(eintrag);
    }

    private void AusschlussEntfernen(string eintrag)
    {
      if (eintrag.EndsWith(@"\")) eintrag = eintrag.Substring(0, eintrag.Length - 1);
      if (Job.Ausschluss.Contains(eintrag)) Job.Ausschluss.Remove(eintrag);
    }

    /// <summary>
    /// Gives every loaded descendant the same check state, font and exclusion entry. Assigning
    /// kind.Checked also raises AfterCheck for that child whenever its state actually changes.
    /// </summary>
    private void HakenSetzenOderNicht(TreeNodeCollection kinder, bool setzen)
    {
      foreach (TreeNode kind in kinder)
      {
        var pfad = kind.FullPath.Replace(@"\\", @"\");
        if (!setzen) AusschlussEintragen(pfad);
        else AusschlussEntfernen(pfad);
        kind.Checked = setzen;
        kind.NodeFont = setzen
          ? new Font(treeView.Font, FontStyle.Regular)
          : new Font(treeView.Font, FontStyle.Strikeout);
        if (backgroundWorker.IsBusy && kind.Nodes.Count == 1 && kind.Nodes[0].Text == "Njet") return;
        // A placeholder stands for children not loaded yet; they take the state when they arrive.
        if (kind.Nodes.Count != 1 || kind.Nodes[0].Text != "Njet") HakenSetzenOderNicht(kind.Nodes, setzen);
      }
    }

    private void SpracheSetzen(Sprachen sprache)
    {
      tooltip.ToolTipTitle = "Sync.It";
      // Only Deutsch and English set texts and tooltips. Any other value keeps the designer texts
      // and shows no tooltip beyond the title.
      switch (sprache)
      {
        case Sprachen.Deutsch:
          tooltip.SetToolTip(textBoxDateifilterNegativ, @"Zu berücksichtigende Dateitypen kommagetrennt
ohne vorangestellten Punkt.

Beispiel: obj,pdb,jpg");
          tooltip.SetToolTip(textBoxDateifilterPositiv, @"Zu berücksichtigende Dateitypen kommagetrennt
ohne vorangestellten Punkt.

Beispiel: obj,pdb,jpg");
          tooltip.SetToolTip(radioDateiNegativ, @"Zu berücksichtigende Dateitypen kommagetrennt
ohne vorangestellten Punkt.

Beispiel: obj,pdb,jpg");
          tooltip.SetToolTip(radioDateiPositiv, @"Zu berücksichtigende Dateitypen kommagetrennt
ohne vorangestellten Punkt.

Beispiel: obj,pdb,jpg");
          tooltip.SetToolTip(checkBoxProtokollieren, @"Aktivieren Sie diesen Haken um alle ausgeführten
Dateioperationen in eine HTML-Datei zu protokollieren.");

          labelMethode.Text = @"Nur im Ziel vorhandene Ordner/Dateien ";
          radioInQuelleKopieren.Text = @"in Quelle kopieren";
          radioZielLoeschen.Text = @"löschen";
          radioIgnorieren.Text = @"ignorieren";

          checkBoxLoeschen.Text = @"Protokolldatei vor Ausführung &leeren";
          checkBoxProtokollieren.Text = @"&Protokollieren";
          checkGroesse.Text = @"Nur bei gleicher Dateigröße";
          radioDateiAlle.Text = @"Alle Dateien";
          checkOrdner.Text = @"Ordnerauswahl";
          radioSync.Text = @"Synchronisieren";
          radioDateiPositiv.Text = @"Nur diese Typen:";
          radioDateiNegativ.Text = @"Diese Typen nicht:";
          radioTouch.Text = @"Datum der Zieldateien = Datum der Quelldateien";

          checkToleranz.Text = @"Toleranz";
          checkBoxDaylight.Text = @"01:00:01 (Sommerzeitberücksichtigung)";
          labelToleranz.Text = @"sec Toleranz";

          tooltip.SetToolTip(labelToleranz, @"
Geben Sie hier die maximal tolerierte
Differenz in Sekunden an, bei der
das Änderungsdatum zweier Dateien
als identisch gelten soll.");

          tooltip.SetToolTip(textBoxSekunden, @"
Geben Sie hier die maximal tolerierte
Differenz in Sekunden an, bei der
das Änderungsdatum zweier Dateien
als identisch gelten soll.");

          tooltip.SetToolTip(checkBoxDaylight, @"
Aktivieren Sie diese Option wenn
Dateien gleicher Größe mit einem
Zeitunterschied von genau einer Stunde
und maximal einer Sekunde
als gleich angesehen werden sollen.

Zeitumstellung / Sommerzeit");

          break;

        case Sprachen.English:
          tooltip.SetToolTip(textBoxDateifilterNegativ, @"File types to be considered comma separated
without point.

Example: obj,pdb,jpg");
          tooltip.SetToolTip(radioDateiNegativ, @"File types to be considered comma separated
without point.

Example: obj,pdb,jpg");
          tooltip.SetToolTip(radioDateiPositiv, @"File types to be considered comma separated
without point.

Example: obj,pdb,jpg");
          tooltip.SetToolTip(textBoxDateifilterPositiv, @"File types to be considered comma separated
without point.

Example: obj,pdb,jpg");
          tooltip.SetToolTip(checkBoxProtokollieren, @"Activate this checkbox to log
all executed file operations
into an HTML file.");

          labelMethode.Text = @"Folders/files only existing in destination ";
          radioInQuelleKopieren.Text = @"copy to source";
          radioZielLoeschen.Text = @"delete";
          radioIgnorieren.Text = @"ignore";

          checkBoxLoeschen.Text = @"Clear logfile before execution";
          checkBoxProtokollieren.Text = @"&Log";
          checkGroesse.Text = @"Only with the same file size";
          radioDateiAlle.Text = @"All files";
          checkOrdner.Text = @"Select folders";
          radioDateiPositiv.Text = @"Only these types:";
          radioDateiNegativ.Text = @"Not these types:";
          radioSync.Text = @"Synchronize";
          radioTouch.Text = @"Date of files in destination = date of files in source";

          checkToleranz.Text = @"Tolerance";
          checkBoxDaylight.Text = @"01:00:01 (Daylight saving time)";
          labelToleranz.Text = @"sec Tolerance";

          tooltip.SetToolTip(labelToleranz, @"
Specify the maximum tolerated difference
in seconds, where the change date
of two files is to be considered
 as equal.");

          tooltip.SetToolTip(textBoxSekunden, @"
Specify the maximum tolerated difference
in seconds, where the change date
of two files is the same.");

          tooltip.SetToolTip(checkBoxDaylight, @"
Enable this option if you want files
of the same size to be considered
equal with a time difference of exactly
one hour and a maximum of one second.

Daylight saving time consideration");
          break;
      }
    }

    private void textBoxBezeichnung_TextChanged(object sender, EventArgs e)
    {
      Job.Bezeichnung = textBoxBezeichnung.Text;
      // The window title follows the job name. With an empty name no TextChanged fires at load, so
      // the designer title stays.
      Text = Job.Bezeichnung;
      ButtonsChecken();
    }

    private void Modus_CheckedChanged(object sender, EventArgs e)
    {
      // This handler runs for both the radio losing its check and the one gaining it. The checked
      // radio decides the mode, and only its filter box is enabled.
      if (radioDateiAlle.Checked) Job.DateiModus = DateiRelevanz.Alle;
      if (radioDateiPositiv.Checked) Job.DateiModus = DateiRelevanz.Positiv;
      if (radioDateiNegativ.Checked) Job.DateiModus = DateiRelevanz.Negativ;

      textBoxDateifilterPositiv.Enabled = radioDateiPositiv.Checked;
      textBoxDateifilterNegativ.Enabled = radioDateiNegativ.Checked;
      ButtonsChecken();
    }

    private void textBoxQuelle_LostFocus(object sender, EventArgs e)
    {
      // The comparison uses the text as typed, before any backslash is added. Example: with
      // "C:\D\" stored, leaving the box as "C:\D" differs, so the slash is added, the exclusions
      // are cleared and the tree is rebuilt.
      if (letzterQuellOrdner.ToLower() != textBoxQuelle.Text.ToLower() && !string.IsNullOrEmpty(textBoxQuelle.Text) &&
          DirExists(textBoxQuelle.Text))
      {
        if (!textBoxQuelle.Text.EndsWith(@"\")) textBoxQuelle.Text += @"\";

        // Exclusions belong to the old source tree, so a new source starts with none.
        Job.Ausschluss = new List<string>();
        Job.Quelle = textBoxQuelle.Text;
        BaumBefuellen();
      }
      // Updated on every exit, so leaving the box again with the same path does not rebuild the
      // tree.
      letzterQuellOrdner = textBoxQuelle.Text;
      ButtonsChecken();
    }

    private void BaumBefuellen()
    {
      treeView.Nodes.Clear();
      wurzel = treeView.Nodes.Add(Job.Quelle, Job.Quelle);
      wurzel.Checked = true;

      WorkerStarten();
    }

    private void textBoxZiel_TextChanged(object sender, EventArgs e)
    {
      // The same rule as for the source box, seen from the target side.
      if (!DirExists(textBoxZiel.Text) || textBoxQuelle.Text == textBoxZiel.Text ||
          (!string.IsNullOrEmpty(textBoxQuelle.Text) &&
           (textBoxQuelle.Text.Contains(textBoxZiel.Text) || textBoxZiel.Text.Contains(textBoxQuelle.Text))))
      {
        textBoxZiel.BackColor = Color.IndianRed;
        textBoxZiel.ForeColor = Color.White;
      }
      else
      {
        textBoxZiel.BackColor = textBoxBezeichnung.BackColor;
        textBoxZiel.ForeColor = textBoxBezeichnung.ForeColor;
      }

      Job.Ziel = textBoxZiel.Text;
      ButtonsChecken();
    }

    private void textBoxDateiPositiv_TextChanged(object sender, EventArgs e)
    {
      Job.DateifilterListePositiv = textBoxDateifilterPositiv.Text.AlsListe();
      ButtonsChecken();
    }

    private void textBoxDateiNegativ_TextChanged(object sender, EventArgs e)
    {
      Job.DateifilterListeNegativ = textBoxDateifilterNegativ.Text.AlsListe();
      ButtonsChecken();
    }

    private void buttonOk_Click(object sender, EventArgs e)
    {
      Job.UnterordnerModus = checkOrdner.Checked ? OrdnerRelevanz.Auswahl : OrdnerRelevanz.Alle;

      Job.Saeubern();
      // knopfOk also carries DialogResult.OK from the designer. Setting it here keeps the result
      // the same when this handler runs.
      DialogResult = DialogResult.OK;
      Close();
    }

    private void buttonEnde_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void buttonZiel_Click(object sender, EventArgs e)
    {
      if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
        textBoxZiel.Text = folderBrowserDialog.SelectedPath;
    }

    private void buttonQuelle_Click(object sender, EventArgs e)
    {
      if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
      {
        textBoxQuelle.Text = folderBrowserDialog.SelectedPath;
        // The same steps as leaving the box: a new source drops the old exclusions and refills the
        // tree once.
        textBoxQuelle_LostFocus(null, null);
      }
    }

    private void ButtonsChecken()
    {
      // These are plain substring tests that ignore letter case, as Windows paths do. Source
      // "C:\D\" and target "c:\d\Backup\" block OK, and so do "C:\Dat" and "C:\Daten".
      knopfOk.Enabled = !string.IsNullOrEmpty(textBoxZiel.Text) && !string.IsNullOrEmpty(textBoxQuelle.Text)
                                                        && !string.IsNullOrEmpty(textBoxBezeichnung.Text)
                                                        && DirExists(textBoxQuelle.Text) && DirExists(textBoxZiel.Text)
                                                        && !textBoxQuelle.Text.Equals(textBoxZiel.Text, StringComparison.OrdinalIgnoreCase)
                                                        && textBoxQuelle.Text.IndexOf(textBoxZiel.Text, StringComparison.OrdinalIgnoreCase) < 0
                                                        && textBoxZiel.Text.IndexOf(textBoxQuelle.Text, StringComparison.OrdinalIgnoreCase) < 0;

      // && binds tighter than ||, so choosing either the positive or the negative filter mode with
      // an empty list disables OK.
      if (radioDateiNegativ.Checked && string.IsNullOrEmpty(textBoxDateifilterNegativ.Text) ||
          radioDateiPositiv.Checked && string.IsNullOrEmpty(textBoxDateifilterPositiv.Text))
        knopfOk.Enabled = false;
    }

    private void radioButtonZielLöschen_CheckedChanged(object sender, EventArgs e)
    {
      // Each sub-mode radio only acts on gaining its check and records the choice in
      // letzteSyncArt, so switching to Touch and back restores it.
      if (!radioZielLoeschen.Checked) return;
      Job.Synchronisierungsart = Synchronisierungsart.ÜberschussLoeschen;
      letzteSyncArt = Job.Synchronisierungsart;
    }

    private void radioButtonInQuelleKopieren_CheckedChanged(object sender, EventArgs e)
    {
      if (!radioInQuelleKopieren.Checked) return;
      Job.Synchronisierungsart = Synchronisierungsart.ZielInQuelleKopieren;
      letzteSyncArt = Job.Synchronisierungsart;
    }

    private void radioButtonIgnorieren_CheckedChanged(object sender, EventArgs e)
    {
      if (!radioIgnorieren.Checked) return;
      Job.Synchronisierungsart = Synchronisierungsart.Ignorieren;
      letzteSyncArt = Job.Synchronisierungsart;
    }

    private void checkBoxProtokollieren_CheckedChanged(object sender, EventArgs e)
    {
      Job.Protokollieren = checkBoxProtokollieren.Checked;
    }

    private void checkBoxLöschen_CheckedChanged(object sender, EventArgs e)
    {
      Job.Reinigen = checkBoxLoeschen.Checked;
    }

    private void textBoxSekunden_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Only digits and control keys such as Backspace reach the box. With MaxLength 4, typed
      // values range from 0 to 9999.
      e.Handled = !(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar));
    }

    private void textBoxSekunden_LostFocus(object sender, EventArgs e)
    {
      try
      {
        // Pasted text can still hold non-digits, and an empty box throws in Convert.ToInt32. Both
        // cases fall to 0 in the box and in Job.
        Job.Toleranz = Convert.ToInt32(textBoxSekunden.Text);
      }
      catch
      {
        Job.Toleranz = 0;
        textBoxSekunden.Text = @"0";
      }
    }

    private void checkBoxDaylight_CheckedChanged(object sender, EventArgs e)
    {
      Job.Daylight = checkBoxDaylight.Checked;
    }

    #endregion IO
  }
}
