// Stand-in for the Windows Registry Editor (regedit.exe), which Mono lacks. It does only what
// the program calls, "regedit /e FILE KEY": it writes KEY with its values and all its subkeys,
// in the text form of a .reg export, to FILE, reading the registry the program uses.
using System;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;

static class Regedit
{
    static int Main(string[] args)
    {
        if (args.Length != 3 || args[0].ToLowerInvariant() != "/e")
        {
            Console.Error.WriteLine("usage: regedit /e FILE KEY");
            return 1;
        }
        // Mono splits the command line as a shell does, so the key may arrive without its
        // backslashes: it is found by matching the subkey names level by level.
        string rest = args[2].Replace("\\", "");
        if (!rest.StartsWith("HKEY_CURRENT_USER", StringComparison.OrdinalIgnoreCase))
        {
            return 1;
        }
        RegistryKey key = Find(Registry.CurrentUser, rest.Substring("HKEY_CURRENT_USER".Length));
        if (key == null)
        {
            Console.Error.WriteLine("regedit: key not found: " + args[2]);
            return 1;
        }
        StringBuilder text = new StringBuilder("Windows Registry Editor Version 5.00\r\n");
        Export(key, text);
        File.WriteAllText(args[1], text.ToString(), Encoding.Unicode);
        return 0;
    }

    static RegistryKey Find(RegistryKey key, string rest)
    {
        if (rest.Length == 0)
        {
            return key;
        }
        foreach (string name in key.GetSubKeyNames().Where(n => rest.StartsWith(n, StringComparison.OrdinalIgnoreCase)))
        {
            RegistryKey found = Find(key.OpenSubKey(name), rest.Substring(name.Length));
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    static void Export(RegistryKey key, StringBuilder text)
    {
        text.Append("\r\n[").Append(key.Name).Append("]\r\n");
        foreach (string name in key.GetValueNames())
        {
            text.Append(name.Length == 0 ? "@" : Quote(name)).Append('=').Append(Data(key, name)).Append("\r\n");
        }
        foreach (string name in key.GetSubKeyNames())
        {
            Export(key.OpenSubKey(name), text);
        }
    }

    static string Data(RegistryKey key, string name)
    {
        object value = key.GetValue(name, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
        switch (key.GetValueKind(name))
        {
            case RegistryValueKind.String: return Quote((string)value);
            case RegistryValueKind.DWord: return "dword:" + ((int)value).ToString("x8");
            case RegistryValueKind.QWord: return "hex(b):" + Hex(BitConverter.GetBytes((long)value));
            case RegistryValueKind.ExpandString: return "hex(2):" + Hex(Encoding.Unicode.GetBytes(value + "\0"));
            case RegistryValueKind.MultiString: return "hex(7):" + Hex(Encoding.Unicode.GetBytes(string.Join("\0", (string[])value) + "\0\0"));
            default: return "hex:" + Hex((byte[])value);
        }
    }

    static string Quote(string s)
    {
        return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
    }

    static string Hex(byte[] bytes)
    {
        return string.Join(",", bytes.Select(b => b.ToString("x2")));
    }
}
