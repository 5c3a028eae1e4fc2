/*
 * Wraps native functions from InitialDll.dll and NN3DllsForN2KUploader.dll and prepares the
 * arguments they need. InitializeNN3Dll gathers a host name, a local IPv4 address and a fixed
 * backup path as byte arrays and passes them to InitialNN3Dlls. PRODUCT and the enums mirror
 * native layouts, so field order, array sizes and enum ordinals form a binary contract.
 * WSGetOSPGNumberEx turns a native byte buffer into a managed string.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace DllController
{
    public static class DllAccess
    {
        /// <summary>
        /// Text fields in PRODUCT hold this many characters plus one byte for the terminating zero.
        /// </summary>
        public const byte SIZEOF_NAME = 32;
        public const byte SIZEOF_SOFT_VER = 32;

        /// <summary>
        /// Members take the implicit values 0 to 9 in declaration order; native codes map onto them
        /// by number, so reordering or inserting members changes every meaning.
        /// </summary>
        public enum WS_ERR
        {
            WS_NONE,
            WS_TRUE,
            WS_FALSE,
            WS_ARGNULL,
            WS_ARG_ILLEGAL,
            WS_EWF_NOVOLUME,
            WS_EWF_HANDLE,
            WS_EWF_EFAILURE,
            WS_EWF_DFAILURE,
            WS_EWF_DEFAILURE
        };
        public enum PRODUCT_IS : byte
        {
            PRODUCT_IS_DIRECT,		/* Not Own */
            PRODUCT_IS_RELAY,		/* Not Own */
            PRODUCT_IS_OWN			/* My NN3Dll ! */

        };
        /// <summary>
        /// Marshalled field by field in declaration order; each SizeConst fixes an inline array's
        /// byte length, so the struct size must match the native definition.
        /// </summary>
        [StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi)]
        public struct PRODUCT
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst= 8)] public byte[] UniqueID;
                                                /* bit7 of UniqueID that is the locking flag */
                                                /* never use the value of bit 7 even if they are knowing. */
                                                /* only IsMyNN3Dll function can use the bit-7-value of UniqueID. */ 

            [MarshalAs(UnmanagedType.ByValArray, SizeConst= SIZEOF_NAME+1)] public byte[] ProductName;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst= SIZEOF_NAME+1)] public byte[] Nickname;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst= SIZEOF_SOFT_VER+1)] public byte[] PresentVersion;	/* Ver.xxx.yyy.zzz */
            
            public PRODUCT_IS IsMyProduct;
            
            [MarshalAs(UnmanagedType.ByValArray, SizeConst= 4)] public byte[] IpAddress;
        };

            
        /// <summary>
        /// Reachable only through InitializeNN3Dll; ip is In/Out, so bytes the native side writes
        /// into it are copied back into the managed array.
        /// </summary>
        [DllImport("InitialDll.dll")]
        static extern bool InitialNN3Dlls([In]byte[] host, [In][Out]byte[] ip, [In]byte[] bkpath);
        [DllImport("InitialDll.dll")]
        public static extern void EndNN3Dlls();
        [DllImport("InitialDll.dll")]
        public static extern int GetNumOfProduct();
        [DllImport("InitialDll.dll")]
        public static extern bool GetProduct(int instance, ref PRODUCT product);
        [DllImport("InitialDll.dll")]
        public static extern bool GetConetctProductInfo([In][Out]byte[] uniqueID);
        [DllImport("InitialDll.dll")] public static extern void ShutdownDll(int status);
        [DllImport("InitialDll.dll")] public static extern void SleepSystem();
        [DllImport("InitialDll.dll")] public static extern void RebootSystem();
        [DllImport("InitialDll.dll")] public static extern void RequestProductInfo();

        [DllImport("NN3DllsForN2KUploader.dll")]
        public static extern WS_ERR WSGetOSPGNumber([Out]byte[] osnum, int size);

        public static bool InitializeNN3Dll()
        {
            byte[] host = new byte[9];
            byte[] ip = new byte[4];
            String hostn = System.Net.Dns.GetHostName();
            
            String hostname = String.Empty;
            // Only the first line is used; a missing file, empty file or blank first line leaves
            // hostname empty and triggers the fallback below.
            if (System.IO.File.Exists("d:\\DATA\\hostname.dat"))
            {
                System.IO.StreamReader sr = new System.IO.StreamReader("d:\\DATA\\hostname.dat");
                if (!sr.EndOfStream)
                {
                    hostname = sr.ReadLine();
                }
                sr.Close();
            }
            System.Net.IPHostEntry iphostentry = System.Net.Dns.GetHostEntry(hostn);
            System.Net.IPAddress adr = new System.Net.IPAddress(0);
            int i;
            // Takes the first IPv4 address beginning 172.31. With none, ip holds the bytes of the
            // last IPv4 address listed.
            for (i = 0; i < iphostentry.AddressList.Length; i++)
            {
                adr = iphostentry.AddressList[i];
                if (adr.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    continue;
                }
                ip = adr.GetAddressBytes();
                if (ip[0] == 172 && ip[1] == 31)
                {
                    break;
                }
            }

            // GetBytes appends no terminator, so the NUL character at the end of the literal
            // supplies it.
            byte[] bkpath = System.Text.Encoding.ASCII.GetBytes("D:\\DATA\\\0");
            if (hostname.Length <= 0)
            {
                hostname = "MF" + ip[2].ToString("d03") + ip[3].ToString("d03");
            }
            // At most 8 characters, so the last of the 9 bytes stays the terminating zero.
            System.Text.Encoding.ASCII.GetBytes(hostname, 0, Math.Min(hostname.Length, host.Length - 1), host, 0);

            return InitialNN3Dlls(host, ip, bkpath);
        }
        /// <summary>
        /// Decodes the 28-byte buffer as UTF-16, so at most 14 characters, and strips trailing zero
        /// characters; osnumber is set even when rv reports an error.
        /// </summary>
        public static WS_ERR WSGetOSPGNumberEx(out String osnumber)
        {
            byte[] osnum = new byte[28];

            WS_ERR rv = WSGetOSPGNumber(osnum, osnum.Length);

            String str = System.Text.Encoding.Unicode.GetString(osnum);
            osnumber = str.TrimEnd('\0');
 
            return rv;
        }
    }
}
