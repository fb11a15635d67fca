/*
 * Reads and writes key/value pairs in an INI file through the Windows kernel32 private-profile
 * functions. The path is kept in one field and passed to every native call. The class keeps no
 * open handle, so each Write or Read touches the file on its own and Dispose has nothing to
 * release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class IniFile : IDisposable
    {
        #region Atributos
        private string _FilePath;
        #endregion

        #region Dll
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string Section, string Key, string Value, string FilePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string Section, string Key, string Value, StringBuilder Retorno, int Size, string FilePath);

        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileSection(string lpAppName, byte[] lpReturnedString, int nSize, string lpFileName);
        #endregion

        #region Construtor
        public IniFile(string FilePath)
        {
            _FilePath = FilePath;
        }
        #endregion

        #region Métodos Públicos
        public void Write(string Section, string Key, string Value)
        {
            IniFile.WritePrivateProfileString(Section, Key, Value, this._FilePath);
        }
        public string Read(string Section, string Key)
        {
            StringBuilder Retorno = new StringBuilder(255);

            // The buffer and nSize are both 255, so at most 254 characters plus the terminating
            // null come back. A missing key yields the empty default passed here.
            GetPrivateProfileString(Section, Key, "", Retorno, 255, this._FilePath);

            return Retorno.ToString();
        }
        public List<string> Read(string Section)
        {
            // A section whose data is longer than 32000 bytes comes back truncated.
            byte[] Buffer = new byte[32000];

            GetPrivateProfileSection(Section, Buffer, 32000, this._FilePath);

            // The buffer holds null-separated "key=value" entries. Trimming and splitting on '\0'
            // isolates them, entries without '=' are dropped, and only the text before the first
            // '=' is kept, so "a=1\0b=2\0\0" gives ["a", "b"]. Bytes are decoded as ASCII.
            return Encoding.ASCII.GetString(Buffer).Trim('\0').Split('\0').Where(entry => entry.IndexOf("=", System.StringComparison.Ordinal) >= 0).Select(entry => entry.Substring(0, entry.IndexOf("=", System.StringComparison.Ordinal))).ToList();
        }
        #endregion

        #region Propriedades
        public string FilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _FilePath;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _FilePath = value;
            }
        }
        #endregion

        public void Dispose()
        {
        }
    }
}
