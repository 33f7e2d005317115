/*
 * Offers three button actions on one application's per-user registry data. The first clears the
 * application's entries from the Windows file-dialog size list. The second moves its settings key
 * aside under a backup name, exports that backup and hands the export to a mail helper. The third
 * moves the backup back. Both rename handlers go through RegistryUtilities.RenameSubKey, which
 * copies a key tree value by value and then deletes the source, so a rename is a copy followed by
 * a delete, not an atomic move.
 */
using Microsoft.Win32;
using SendFileTo;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PhotoLineSolver
{
    public partial class FrmMain : Form
    {
        public FrmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Scans value names "0", "1", "2" and onward in the dialog size list and deletes each
        /// value whose binary data starts with the application name as UTF-16 text.
        /// </summary>
        private void btResetDialogPosWin10_Click(object sender, EventArgs e)
        {
            RegistryKey thekey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\ComDlg32\CIDSizeMRU\", true);
            if (thekey == null)
            {
                return;
            }

            String strtemp;
            String strvalue;
            Object objvalue;

            int total = 0;
            // zero counts consecutive missing names and a present value resets it, so the scan
            // ends only after ten misses in a row; for example, with values 0 to 4 present and 5
            // onward missing, the loop checks up to 14 and stops with total at 15.
            int zero = 0;
            try
            {
                while (zero < 10)
                {
                    strtemp = total.ToString();
                    objvalue = thekey.GetValue(strtemp);

                    if (objvalue != null)
                    {
                        zero = 0;
                        // 18 bytes are nine UTF-16 characters, the length of the name compared on
                        // the next line.
                        strvalue = System.Text.Encoding.Unicode.GetString((byte[])objvalue, 0, 18);
                        if (strvalue == "PhotoLine")
                        {
                            // Deleting leaves a gap in the numbering, which the ten-miss allowance
                            // lets a later scan step past.
                            thekey.DeleteValue(strtemp);
                        }
                    }
                    else
                    {
                        zero++;
                    }
                    total++;
                }
            }
            finally
            {
                // The finally block releases the writable handle even when a cast or delete
                // throws.
                thekey.Close();
            }
        }

        private void btRenamePhotoLineRegistry_Click(object sender, EventArgs e)
        {
            RegistryKey pl32Key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Welriza\", true);
            if (pl32Key != null)
            {
                // Opened only to test that the settings key exists, and closed at once because the
                // rename below copies and deletes that key itself.
                RegistryKey plKey = pl32Key.OpenSubKey("PhotoLine");
                if (plKey != null)
                {
                    plKey.Close();
                    RegistryUtilities registryutilities = new RegistryUtilities();
                    // After this call only the backup name remains, which is what the restore
                    // button checks for.
                    registryutilities.RenameSubKey(pl32Key, "PhotoLine", "PhotoLine.bak");

                    System.Diagnostics.Process proc = new System.Diagnostics.Process();
                    try
                    {
                        String path = Path.GetTempPath();
                        // GetTempPath returns a path ending in a separator, so the file name can
                        // be appended directly.
                        path += "pl.reg";

                        proc.StartInfo.FileName = "regedit.exe";
                        proc.StartInfo.UseShellExecute = false;
                        // The /e switch makes regedit export the named key to the file; the
                        // Process returned here replaces the one built above and is the one
                        // disposed in finally.
                        proc = System.Diagnostics.Process.Start("regedit.exe", "/e \"" + path + "\" HKEY_CURRENT_USER\\Software\\Welriza\\PhotoLine.bak");

                        if (proc != null)
                        {
                            // Waiting for regedit to exit means the export file is complete before
                            // it is attached.
                            proc.WaitForExit();
                            MAPI letter = new MAPI();
                            letter.AddAttachment(path);
                            letter.AddRecipientTo("support@imaging-help.example");
                            letter.SendMailPopup("Registry macht Probleme", "im Anhang die Datei.");
                        }
                    }
                    finally
                    {
                        if (proc != null)
                        {
                            proc.Dispose();
                        }
                    }
                }
                pl32Key.Close();
            }
        }

        private void btNamePhotoLineRegistry_Click(object sender, EventArgs e)
        {
            RegistryKey pl32Key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Welriza\", true);
            if (pl32Key != null)
            {
                // Restores only when the backup exists; if both names exist, CreateSubKey opens
                // the current key, so the backup's values overwrite same-named ones there before
                // the backup is deleted.
                RegistryKey plKey = pl32Key.OpenSubKey("PhotoLine.bak");
                if (plKey != null)
                {
                    plKey.Close();
                    RegistryUtilities registryutilities = new RegistryUtilities();
                    registryutilities.RenameSubKey(pl32Key, "PhotoLine.bak", "PhotoLine");
                }
                pl32Key.Close();
            }
        }
    }
}

public class RegistryUtilities
{
    /// <summary>
    /// If the copy throws, the delete is never reached and the original tree stays; whenever the
    /// method returns, the result is true.
    /// </summary>
    public bool RenameSubKey(RegistryKey parentKey,
                                        string subKeyName,
                                        string newSubKeyName)
    {
        CopyKey(parentKey, subKeyName, newSubKeyName);
        parentKey.DeleteSubKeyTree(subKeyName);
        return true;
    }
    public bool CopyKey(RegistryKey parentKey,
                               string keyNameToCopy,
                               string newKeyName)
    {
        //Create new key
        RegistryKey destinationKey = parentKey.CreateSubKey(newKeyName);

        //Open the sourceKey we are copying from
        RegistryKey sourceKey = parentKey.OpenSubKey(keyNameToCopy);

        // The recursive copy closes both handles, so sourceKey and destinationKey are not used
        // after this call.
        RecurseCopyKey(sourceKey, destinationKey);

        return true;
    }

    /// <summary>
    /// Values keep their registry kind so types such as DWORD and binary survive the copy, and
    /// expandable strings keep their variables unexpanded; subkeys are copied depth-first.
    /// </summary>
    private void RecurseCopyKey(RegistryKey sourceKey, RegistryKey destinationKey)
    {
        //copy all the values
        foreach (string valueName in sourceKey.GetValueNames())
        {
            object objValue = sourceKey.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
            RegistryValueKind valKind = sourceKey.GetValueKind(valueName);
            destinationKey.SetValue(valueName, objValue, valKind);
        }

        //For each subKey 
        //create a new subKey on destinationKey
        //call myself
        foreach (string sourceSubKeyName in sourceKey.GetSubKeyNames())
        {
            RegistryKey sourceSubKey = sourceKey.OpenSubKey(sourceSubKeyName);
            RegistryKey destSubKey = destinationKey.CreateSubKey(sourceSubKeyName);
            // Each recursive call closes the pair of handles it receives, so this loop leaves
            // closing them to that call.
            RecurseCopyKey(sourceSubKey, destSubKey);
        }

        // Closing writes the copied values out at once, so a process started next sees them, and
        // releases both handles.
        destinationKey.Close();
        sourceKey.Close();
    }
}
