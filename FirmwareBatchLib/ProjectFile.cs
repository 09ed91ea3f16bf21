/*
 * Keeps a project's settings as parallel key and value lists from KeysValues, and moves them to
 * and from an XML file. LoadSettings reads each child element of the root into new lists. It
 * replaces the current lists, file name and unsaved flag only once the whole file has parsed.
 * SaveSettings writes the lists back, in order, to FileName. Project-wide settings are properties
 * whose keys are built from the settings root given to the constructor, and DelSection drops a
 * task's keys by prefix.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace FirmwareBatchTools
{
    /// <summary>
    /// The keys and values of one project (.fwp): the project settings under the settings root
    /// and the sections of its tasks. The file is XML with one element per key, the key as an
    /// attribute and the value as text.
    /// </summary>
    public class ProjectFile : KeysValues
    {
        /// <summary>
        /// Prefix of every project setting key: root "FirmwareBatchTools" gives the key
        /// "FirmwareBatchTools/Project.Title".
        /// </summary>
        String settingsRoot;
        /// <summary>
        /// Empty until a load succeeds or FileName is set; SaveSettings writes to this path as it
        /// stands.
        /// </summary>
        String fileName = "";

        public ProjectFile(String newSettingsRoot)
        {
            settingsRoot = newSettingsRoot;
            // loggingModule belongs to the base class and starts the source name of each log
            // entry, as in "ProjectFile.LoadSettings".
            loggingModule = "ProjectFile";
        }

        /// <summary>
        /// Version of the assembly that holds ProjectFile.
        /// </summary>
        public static Version VersionNumber { get { return typeof(ProjectFile).Assembly.GetName().Version; } }

        /// <summary>
        /// The file the project was loaded from; empty for a new project. Setting it lets
        /// SaveSettings write the project under another name.
        /// </summary>
        public String FileName { get { return fileName; } set { fileName = value; } }

        /// <summary>
        /// Exposes the base class flag so frmMain can save and restore it around reading the title.
        /// </summary>
        public bool UnsavedChanges { get { return unsavedChanges; } set { unsavedChanges = value; } }

        #region Load and Save

        public bool LoadSettings(String path)
        {
            // Reads into fresh lists so that a file failing partway leaves the loaded keys and
            // values untouched.
            List<String> newKeys = new List<String>();
            List<String> newValues = new List<String>();
            try
            {
                XmlDocument doc = new XmlDocument();
                // Keeps leading and trailing spaces and line breaks inside values; whitespace
                // between elements then shows up as text nodes, which the loop skips.
                doc.PreserveWhitespace = true;
                doc.Load(path);
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    XmlElement element = node as XmlElement;
                    // Whitespace, comments and other non-element nodes are not keys.
                    if (element == null)
                        continue;
                    // A missing Key attribute gives an empty key, and duplicate keys are kept side
                    // by side.
                    newKeys.Add(element.GetAttribute("Key"));
                    // InnerText joins the text of all descendants, so any nested markup in a value
                    // is flattened.
                    newValues.Add(element.InnerText);
                }
            }
            catch (Exception e)
            {
                // A missing file and malformed XML both end here and report false.
                Logger.Log(Logger.LogLevel.ERROR, loggingModule + ".LoadSettings", "Cannot load \"" + path + "\": " + e.Message);
                return false;
            }
            keys = newKeys;
            values = newValues;
            // The loaded path becomes the target of the next SaveSettings.
            fileName = path;
            unsavedChanges = false;
            return true;
        }

        public bool SaveSettings()
        {
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;
            // Keeps '\r' of multi-line values as a character reference, so it survives a load.
            xmlSettings.NewLineHandling = NewLineHandling.Entitize;
            try
            {
                // XmlWriter.Create replaces an existing file, and the using block closes it before
                // the unsaved flag is cleared.
                using (XmlWriter w = XmlWriter.Create(fileName, xmlSettings))
                {
                    w.WriteStartElement("FirmwareBatchProject");
                    // keys[i] pairs with values[i]; the two lists are kept the same length.
                    for (int i = 0; i < keys.Count; i++)
                    {
                        w.WriteStartElement("Value");
                        w.WriteAttributeString("Key", keys[i]);
                        // WriteString escapes characters such as '<' and '&', so any text
                        // round-trips through LoadSettings.
                        w.WriteString(values[i]);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
            }
            catch (Exception e)
            {
                // On failure the unsaved flag keeps its value.
                Logger.Log(Logger.LogLevel.ERROR, loggingModule + ".SaveSettings", "Cannot save \"" + fileName + "\": " + e.Message);
                return false;
            }
            unsavedChanges = false;
            return true;
        }

        /// <summary>
        /// Removes "section.*" and "section/*", so "Task1" leaves "Task10" alone.
        /// </summary>
        public void DelSection(String section)
        {
            // Walks backwards so that RemoveAt does not shift entries that are still to be
            // checked.
            for (int i = keys.Count - 1; i >= 0; i--)
            {
                // Matching ignores case, so section "Task1" also removes "task1.Name".
                if (keys[i].StartsWith(section + ".", StringComparison.OrdinalIgnoreCase) || keys[i].StartsWith(section + "/", StringComparison.OrdinalIgnoreCase))
                {
                    keys.RemoveAt(i);
                    values.RemoveAt(i);
                    unsavedChanges = true;
                }
            }
        }

        #endregion

        #region Project Settings

        /// <summary>
        /// Each getter passes the value used when the key is absent, such as "0xFF" for FillByte
        /// below.
        /// </summary>
        public String ProjectTitle { get { return GetString(settingsRoot + "/Project.Title", "", false); } set { StoreString(settingsRoot + "/Project.Title", value); } }
        public String FillByte { get { return GetString(settingsRoot + "/Project.FillByte", "0xFF", false); } set { StoreString(settingsRoot + "/Project.FillByte", value); } }
        public String DisplaySuccess { get { return GetString(settingsRoot + "/Display.Success", "Success!", false); } set { StoreString(settingsRoot + "/Display.Success", value); } }
        public String DisplayFailure { get { return GetString(settingsRoot + "/Display.Failure", "Failed!", false); } set { StoreString(settingsRoot + "/Display.Failure", value); } }
        /// <summary>
        /// The switches default to false when their key is absent.
        /// </summary>
        public bool LogConsoleOutput { get { return GetBool(settingsRoot + "/LogConsole.Enabled", false); } set { StoreBool(settingsRoot + "/LogConsole.Enabled", value); } }
        public String LogConsoleFileName { get { return GetString(settingsRoot + "/LogConsole.FileName", "", false); } set { StoreString(settingsRoot + "/LogConsole.FileName", value); } }
        public bool EnableLogTextSuccess { get { return GetBool(settingsRoot + "/LogTextSuccess.Enabled", false); } set { StoreBool(settingsRoot + "/LogTextSuccess.Enabled", value); } }
        public String LogfileTextSuccess { get { return GetString(settingsRoot + "/LogTextSuccess.FileName", "", false); } set { StoreString(settingsRoot + "/LogTextSuccess.FileName", value); } }
        public String LogTextSuccess { get { return GetString(settingsRoot + "/LogTextSuccess.Text", "", false); } set { StoreString(settingsRoot + "/LogTextSuccess.Text", value); } }
        public bool EnableLogTextFailed { get { return GetBool(settingsRoot + "/LogTextFailed.Enabled", false); } set { StoreBool(settingsRoot + "/LogTextFailed.Enabled", value); } }
        public String LogfileTextFailed { get { return GetString(settingsRoot + "/LogTextFailed.FileName", "", false); } set { StoreString(settingsRoot + "/LogTextFailed.FileName", value); } }
        public String LogTextFailed { get { return GetString(settingsRoot + "/LogTextFailed.Text", "", false); } set { StoreString(settingsRoot + "/LogTextFailed.Text", value); } }
        public bool CommandLineVariables { get { return GetBool(settingsRoot + "/CommandLineVariables.Enabled", false); } set { StoreBool(settingsRoot + "/CommandLineVariables.Enabled", value); } }
        public bool SaveProjectAfterRun { get { return GetBool(settingsRoot + "/SaveAfterRun.Enabled", false); } set { StoreBool(settingsRoot + "/SaveAfterRun.Enabled", value); } }
        public bool SaveProjectSuccessOnly { get { return GetBool(settingsRoot + "/SaveAfterRun.SuccessOnly", false); } set { StoreBool(settingsRoot + "/SaveAfterRun.SuccessOnly", value); } }

        #endregion
    }
}
