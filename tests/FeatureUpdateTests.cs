/*
 * Lays out the update cache the window reads: a SyncCache.ini of entries and two ISO files in the
 * Download folder. The tests then check when the upgrade button and its hint show, and that
 * clicking the button starts the upgrade tool with the chosen ISO. They also check what the
 * version line shows with and without the agent executable.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The configuration tool's feature-update button, read from SyncCache.ini, and its version line.
    /// </summary>
    public class FeatureUpdateTests : Machine
    {
        private static readonly string Distribution = Path.Combine(Windows, "SoftwareDistribution");

        /// <summary>
        /// new.iso gets a later write time than old.iso. A null entries argument leaves
        /// SyncCache.ini out, and each '|' in the entries becomes CRLF so that an entry fits in one
        /// constant.
        /// </summary>
        private static void WriteSyncCache(string entries)
        {
            Directory.CreateDirectory(Path.Combine(Distribution, "CUACache"));
            Directory.CreateDirectory(Path.Combine(Distribution, "Download"));
            File.WriteAllText(Path.Combine(Distribution, "Download", "new.iso"), "iso");
            File.WriteAllText(Path.Combine(Distribution, "Download", "old.iso"), "iso");
            File.SetLastWriteTime(Path.Combine(Distribution, "Download", "new.iso"), new DateTime(2030, 1, 1));
            if (entries != null)
            {
                File.WriteAllText(Path.Combine(Distribution, "CUACache", "SyncCache.ini"), entries.Replace("|", "\r\n"));
            }
        }

        private const string Old = "[old]|Action=Install|ModifiedTime=20250101000000|Url=http://dl.example/fu/old.iso|Status=Downloading|UpdateId=old-id|RevisionNumber=1|";
        private const string Newest = "[new]|Action=Install|ModifiedTime=20260101000000|Url=http://dl.example/fu/new.iso|Status=Downloaded|UpdateId=new-id|RevisionNumber=7|";

        [Fact]
        public void UpgradeStartsTheToolWithTheNewestIso()
        {
            WriteSyncCache(Old + Newest);
            File.Copy(Path.Combine(Bin, "GaldelioUpgradeTool.exe"), Path.Combine(Target, "GaldelioUpgradeTool.exe"));
            string record = Path.Combine(Environment.GetEnvironmentVariable("tmp"), "GaldelioUpgradeTool.args");
            File.Delete(record);
            using (Window window = new Window())
            {
                Assert.True(window.Get<Button>("fu_button").Visible);
                window.Get<Button>("fu_button").PerformClick();
                Window.Until(() => File.Exists(record));
            }
            // The record can exist before all of its lines are written, so the test waits for all
            // three lines.
            Window.Until(() => File.ReadAllLines(record).Length == 3);
            // The expected arguments are the ISO's path in the Download folder, named after the
            // last part of the entry's Url, then UpdateId and RevisionNumber joined by a colon
            // (here new-id and 7), then yes.
            Assert.Equal(new[] { Windows + "\\SoftwareDistribution\\Download\\new.iso", "new-id:7", "yes" }, File.ReadAllLines(record));
        }

        /// <summary>
        /// Rows in order: the newest entry's ISO is not on disk; the only entry is still
        /// downloading; the only entry is an uninstall; there is no SyncCache.ini; and an entry
        /// without ModifiedTime whose ISO exists, which still shows the button.
        /// </summary>
        [Theory]
        [InlineData(Old + "[new]|Action=Install|ModifiedTime=20260101000000|Url=http://dl.example/fu/gone.iso|Status=Downloaded|", false)]
        [InlineData("[new]|Action=Install|ModifiedTime=20260101000000|Url=http://dl.example/fu/new.iso|Status=Downloading|", false)]
        [InlineData("[new]|Action=Uninstall|ModifiedTime=20260101000000|Url=http://dl.example/fu/new.iso|Status=Downloaded|", false)]
        [InlineData(null, false)]
        [InlineData(Old + "[new]|Action=Install|Url=http://dl.example/fu/new.iso|Status=Downloaded|", true)]
        public void UpgradeButtonShowsOnlyForTheNewestDownloadedIso(string entries, bool visible)
        {
            WriteSyncCache(entries);
            using (Window window = new Window())
            {
                Assert.Equal(visible, window.Get<Button>("fu_button").Visible);
                Assert.Equal(visible, window.Get<Label>("fu_hint_label").Visible);
            }
        }

        [Theory]
        [InlineData(true, "版本号：2.0.5.0")]
        [InlineData(false, "版本号：未知")]
        public void VersionLineShowsTheAgentsProductVersion(bool agent, string version)
        {
            // With the agent executable copied beside the window, the line shows its product
            // version; without it, the line reads 未知.
            if (agent)
            {
                File.Copy(Path.Combine(Bin, "GaldelioUpdateAgent.exe"), Path.Combine(Target, "GaldelioUpdateAgent.exe"));
            }
            using (Window window = new Window())
            {
                Assert.Equal(version, window.Text("label_about_version"));
            }
        }
    }
}
