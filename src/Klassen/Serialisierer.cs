/*
 * Saves the settings, together with the jobs from a ListView, to SyncIt.xml beside the running
 * assembly, and reads them back with XmlSerializer. Both directions catch every exception and show
 * its message in a box instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SyncIt.Klassen
{
    public static class Serialisierer
    {
        public static void Speichern(Settings settings, ListView.ListViewItemCollection jobs)
        {
            List<Job> liste = new();

            foreach (ListViewItem eintrag in jobs)
            {
                // Each list item carries its Job in Tag; an item whose Tag is not a Job adds null.
                liste.Add(eintrag.Tag as Job);
            }

            settings.Jobs = liste;

            string pfad = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SyncIt.xml");

            try
            {
                if (File.Exists(pfad))
                {
                    File.Delete(pfad);
                }

                using FileStream fileStream = new(pfad, FileMode.Create);
                XmlSerializer xmlSerializer = new(typeof(Settings));
                xmlSerializer.Serialize(fileStream, settings);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, " Sync.It", MessageBoxButtons.OK);
            }
        }

        public static Settings Einlesen()
        {
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SyncIt.xml");

            if (!File.Exists(path))
            {
                // When no file exists yet, the defaults from the Settings constructor are
                // returned.
                return new Settings();
            }

            try
            {
                using FileStream fileStream = new(path, FileMode.OpenOrCreate);
                XmlSerializer xmlSerializer = new(typeof(Settings));
                return xmlSerializer.Deserialize(fileStream) as Settings;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, " Sync.It", MessageBoxButtons.OK);
                // A file that cannot be read is not loaded, and the next Speichern replaces it
                // with whatever these defaults then hold.
                return new Settings();
            }
        }
    }
}
