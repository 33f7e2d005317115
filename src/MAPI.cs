/*
 * Collects To recipients and attachment paths in two lists, then SendMailPopup copies them into
 * unmanaged arrays of Simple MAPI structures, passes the message to MAPISendMail and frees those
 * arrays afterwards. The flags let the mail client log on and show its compose window, so the user
 * is the one who sends. Both lists only grow, so a later call also includes everything added for
 * earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SendFileTo
{
    /// <summary>
    /// Hands one message to the mail client through Simple MAPI (MAPISendMail in MAPI32.DLL).
    /// </summary>
    public class MAPI
    {
        /// <summary>
        /// Bit flags for MAPISendMail, combined with OR, and the recipient class value for a To
        /// line.
        /// </summary>
        private const uint MAPI_LOGON_UI = 0x1;
        private const uint MAPI_DIALOG = 0x8;
        private const uint MAPI_TO = 1;

        private readonly List<string> recipientsTo = new List<string>();
        private readonly List<string> attachments = new List<string>();

        public void AddRecipientTo(string email)
        {
            recipientsTo.Add(email);
        }

        public void AddAttachment(string strAttachmentFileName)
        {
            attachments.Add(strAttachmentFileName);
        }

        /// <summary>
        /// Lets the mail client show the message for the user to send; returns MAPI's result code.
        /// </summary>
        public int SendMailPopup(string strSubject, string strBody)
        {
            MapiMessage msg = new MapiMessage();
            msg.subject = strSubject;
            msg.noteText = strBody;
            msg.recipCount = (uint)recipientsTo.Count;
            // Display name and address are both the given string; an empty list leaves recips as
            // IntPtr.Zero with a count of zero.
            msg.recips = ToArray(recipientsTo, address => new MapiRecipDesc { recipClass = MAPI_TO, name = address, address = address });
            msg.fileCount = (uint)attachments.Count;
            // uint.MaxValue is -1 as a 32-bit value, which Simple MAPI reads as no set position
            // for the attachment in the body text.
            msg.files = ToArray(attachments, path => new MapiFileDesc { position = uint.MaxValue, path = path });
            try
            {
                return (int)MAPISendMail(IntPtr.Zero, IntPtr.Zero, msg, MAPI_LOGON_UI | MAPI_DIALOG, 0);
            }
            finally
            {
                // Runs even if the call throws, releasing the ANSI strings and the arrays that
                // ToArray allocated.
                Free<MapiRecipDesc>(msg.recips, recipientsTo.Count);
                Free<MapiFileDesc>(msg.files, attachments.Count);
            }
        }

        /// <summary>
        /// Lays the structures out back to back in one AllocHGlobal block; for example, three
        /// recipients of size S fill bytes 0 to 3S. The caller owns the block and must pass it to
        /// Free.
        /// </summary>
        private static IntPtr ToArray<T>(List<string> items, Func<string, T> make)
        {
            if (items.Count == 0)
            {
                return IntPtr.Zero;
            }
            int size = Marshal.SizeOf(typeof(T));
            IntPtr array = Marshal.AllocHGlobal(size * items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                // fDeleteOld is false because the freshly allocated memory holds no earlier
                // structure; true would try to free garbage pointers.
                Marshal.StructureToPtr(make(items[i]), array + i * size, false);
            }
            return array;
        }

        private static void Free<T>(IntPtr array, int count)
        {
            if (array == IntPtr.Zero)
            {
                return;
            }
            int size = Marshal.SizeOf(typeof(T));
            for (int i = 0; i < count; i++)
            {
                // DestroyStructure frees the strings that StructureToPtr allocated inside each
                // element before the block itself is released.
                Marshal.DestroyStructure(array + i * size, typeof(T));
            }
            Marshal.FreeHGlobal(array);
        }

        [DllImport("MAPI32.DLL")]
        private static extern uint MAPISendMail(IntPtr session, IntPtr uiParam, MapiMessage message, uint flags, uint reserved);

        /// <summary>
        /// Field order and types follow the native Simple MAPI layout and must not be reordered; as
        /// a class it is marshaled as a pointer to the structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public uint reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public uint flags;
            public IntPtr originator;
            public uint recipCount;
            public IntPtr recips;
            public uint fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiRecipDesc
        {
            public uint reserved;
            public uint recipClass;
            public string name;
            public string address;
            public uint eIDSize;
            public IntPtr entryID;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiFileDesc
        {
            public uint reserved;
            public uint flags;
            public uint position;
            public string path;
            public string name;
            public IntPtr fileType;
        }
    }
}
