/*
 * Drives FrmMain's buttons against real keys under HKEY_CURRENT_USER and checks the registry, the
 * exported .reg text and the outbox.txt message they leave behind. Each test seeds keys, clicks
 * one button on a fresh form and asserts the outcome. xunit builds a new instance per test, so the
 * constructor clears both key trees and outbox.txt beforehand. The last test checks that absent
 * keys cause no change and no mail.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace PhotoLineSolver.Tests
{
    // One class, since all its tests share the registry keys below and xunit runs classes in parallel.
    public class RegistryJobsTests
    {
        // Named as the form names them: Mono's registry keeps one cached handle per spelling of a
        // key, so the tests see the form's changes only through the same spelling.
        private const string MruPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\ComDlg32\CIDSizeMRU\";
        /// <summary>
        /// The trailing backslash lets WelrizaPath + name form a subkey path.
        /// </summary>
        private const string WelrizaPath = @"SOFTWARE\Welriza\";

        public RegistryJobsTests()
        {
            // With false, a missing tree is not an error, so cleanup also works on a first run.
            Registry.CurrentUser.DeleteSubKeyTree(MruPath, false);
            Registry.CurrentUser.DeleteSubKeyTree(WelrizaPath, false);
            File.Delete("outbox.txt");
        }

        /// <summary>
        /// Show makes the button visible, which PerformClick needs before it raises Click; the form
        /// is disposed once the handler returns.
        /// </summary>
        private static void Click(string buttonName)
        {
            using (FrmMain form = new FrmMain())
            {
                form.Show();
                ((Button)form.Controls[buttonName]).PerformClick();
            }
        }

        private static byte[] Named(string program)
        {
            // Pads the name with dots to twelve characters and encodes it as UTF-16, so
            // "PhotoLine" gives the 24 bytes of "PhotoLine...".
            return Encoding.Unicode.GetBytes(program.PadRight(12, '.'));
        }

        /// <summary>
        /// Writes one value of each kind that the export and restore must keep (String, DWord,
        /// Binary and ExpandString), plus a Recent subkey to check that subkeys follow.
        /// </summary>
        private static void SeedSettings(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(WelrizaPath + name))
            {
                key.SetValue("Language", "de");
                key.SetValue("Windows", 7, RegistryValueKind.DWord);
                key.SetValue("Layout", new byte[] { 1, 2, 255 }, RegistryValueKind.Binary);
                key.SetValue("Folder", @"%APPDATA%\Welriza", RegistryValueKind.ExpandString);
                using (RegistryKey sub = key.CreateSubKey("Recent"))
                {
                    sub.SetValue("File1", "bild.pld");
                }
            }
        }

        [Fact]
        public void ResetDeletesOnlyTheEditorsDialogPositionsAcrossGaps()
        {
            using (RegistryKey mru = Registry.CurrentUser.CreateSubKey(MruPath))
            {
                mru.SetValue("0", Named("PhotoLine"), RegistryValueKind.Binary);
                mru.SetValue("1", Named("Notepad"), RegistryValueKind.Binary);
                // The values 2 to 4 are missing, so clearing must not stop at the first gap; 0 and
                // 5 name PhotoLine, and only 1 and 6 should remain.
                mru.SetValue("5", Named("PhotoLine"), RegistryValueKind.Binary);
                mru.SetValue("6", Named("Paint"), RegistryValueKind.Binary);
            }

            Click("btResetDialogPosWin10");

            using (RegistryKey mru = Registry.CurrentUser.OpenSubKey(MruPath))
            {
                // Sorted because GetValueNames gives no fixed order.
                Assert.Equal(new[] { "1", "6" }, mru.GetValueNames().OrderBy(n => n).ToArray());
            }
            Registry.CurrentUser.DeleteSubKeyTree(MruPath);
        }

        [Fact]
        public void RenameBacksUpExportsAndMailsTheSettings()
        {
            SeedSettings("PhotoLine");
            string export = Path.GetTempPath() + "pl.reg";
            // Deleted first so that reading it later proves this click wrote it.
            File.Delete(export);

            Click("btRenamePhotoLineRegistry");

            using (RegistryKey welriza = Registry.CurrentUser.OpenSubKey(WelrizaPath))
            {
                Assert.Null(welriza.OpenSubKey("PhotoLine"));
                Assert.Equal("bild.pld", welriza.OpenSubKey(@"PhotoLine.bak\Recent").GetValue("File1"));
            }
            string reg = File.ReadAllText(export);
            Assert.Contains("\"Language\"=\"de\"", reg);
            Assert.Contains("\"Windows\"=dword:00000007", reg);
            // The bytes 1, 2 and 255 appear as lowercase two-digit hex.
            Assert.Contains("\"Layout\"=hex:01,02,ff", reg);
            Assert.Contains("\"File1\"=\"bild.pld\"", reg);
            // The sent message's text is expected in outbox.txt, with the recipient, the subject
            // and the export path.
            string mail = File.ReadAllText("outbox.txt");
            Assert.Contains("support@imaging-help.example", mail);
            Assert.Contains("Registry macht Probleme", mail);
            Assert.Contains(export, mail);
            Registry.CurrentUser.DeleteSubKeyTree(WelrizaPath);
        }

        [Fact]
        public void NameRestoresTheBackupWithItsValueKinds()
        {
            SeedSettings("PhotoLine.bak");

            Click("btNamePhotoLineRegistry");

            using (RegistryKey welriza = Registry.CurrentUser.OpenSubKey(WelrizaPath))
            {
                Assert.Null(welriza.OpenSubKey("PhotoLine.bak"));
                RegistryKey restored = welriza.OpenSubKey("PhotoLine");
                Assert.Equal("de", restored.GetValue("Language"));
                Assert.Equal(RegistryValueKind.DWord, restored.GetValueKind("Windows"));
                Assert.Equal(7, restored.GetValue("Windows"));
                Assert.Equal(RegistryValueKind.Binary, restored.GetValueKind("Layout"));
                Assert.Equal(new byte[] { 1, 2, 255 }, restored.GetValue("Layout"));
                Assert.Equal(RegistryValueKind.ExpandString, restored.GetValueKind("Folder"));
                // Read without expanding, so the check sees that %APPDATA% survived as an
                // ExpandString rather than as an expanded path.
                Assert.Equal(@"%APPDATA%\Welriza", restored.GetValue("Folder", null, RegistryValueOptions.DoNotExpandEnvironmentNames));
                Assert.Equal("bild.pld", restored.OpenSubKey("Recent").GetValue("File1"));
            }
            Registry.CurrentUser.DeleteSubKeyTree(WelrizaPath);
        }

        [Fact]
        public void MissingKeysLeaveEverythingAsItWas()
        {
            // Without the MRU key, resetting must not create it.
            Click("btResetDialogPosWin10");
            Assert.Null(Registry.CurrentUser.OpenSubKey(MruPath));

            Registry.CurrentUser.CreateSubKey(WelrizaPath).Close();
            Click("btRenamePhotoLineRegistry");
            // Without a PhotoLine key, renaming creates no backup and sends no mail.
            Assert.Empty(Registry.CurrentUser.OpenSubKey(WelrizaPath).GetSubKeyNames());
            Assert.False(File.Exists("outbox.txt"));

            SeedSettings("PhotoLine");
            Click("btNamePhotoLineRegistry");
            // With no PhotoLine.bak, naming leaves the existing PhotoLine key and its values
            // untouched.
            Assert.Equal("de", Registry.CurrentUser.OpenSubKey(WelrizaPath + "PhotoLine").GetValue("Language"));
            Registry.CurrentUser.DeleteSubKeyTree(WelrizaPath);
        }
    }
}
