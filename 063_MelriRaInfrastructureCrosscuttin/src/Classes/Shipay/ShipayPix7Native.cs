using System;
using System.Runtime.InteropServices;

namespace MelriRa.Infrastructure.Crosscutting.PixPinPad.Classes.Shipay
{
    /// <summary>
    /// Wrapper P/Invoke para a PIX7.dll.
    /// </summary>
    public class ShipayPix7Native
    {
        /// <summary>
        /// Nome da DLL presente na pasta da aplicação.
        /// </summary>
        private const string DllName = "PIX7.dll";

        /// <summary>
        /// Delegate de callback usado em PIX7_TAG_LOG.
        ///
        /// O C++ envia uma string C terminada com '\0'.
        /// A nossa conversão manual para .NET usa PtrToStringAnsi,
        /// então aqui usamos IntPtr.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void Pix7LogCallback(IntPtr pszLog);

        /// <summary>
        /// Inicializa a biblioteca.
        ///
        /// Deve ser usada somente depois que WK e opcionalmente TAG_LOG tenham sido configuradas.
        /// </summary>
        [DllImport(
            DllName,
            EntryPoint = "PIX7_iInit",
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern short Init();

        /// <summary>
        /// Método interno usado quando o valor da tag é um ponteiro.
        ///
        /// Isso serve para:
        /// - string;
        /// - callback.
        ///
        /// Seguindo o exemplo oficial:
        /// - PIX7_TAG_CIPHERWK recebe ponteiro para string;
        /// - PIX7_TAG_KEYID recebe ponteiro para string;
        /// - PIX7_TAG_LOG recebe ponteiro para função.
        /// </summary>
        [DllImport(
            DllName,
            EntryPoint = "PIX7_iSetTag",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern short SetTagNative(
            ushort uiTag,
            IntPtr pValue);

        /// <summary>
        /// Método interno para recuperar tags que retornam ponteiro para buffer.
        ///
        /// No exemplo oficial, PIX7_TAG_STATICLIB apenas recupera
        /// a string da versão, sem chamar PIX7_iSetTag.
        /// </summary>
        [DllImport(
            DllName,
            EntryPoint = "PIX7_iGetTag",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern short GetTagNative(
            ushort uiTag,
            IntPtr pValue);

        /// <summary>
        /// Envia o QR bidimensional BR Code.
        /// Esta chamada é não bloqueante.
        /// </summary>
        [DllImport(
            DllName,
            EntryPoint = "PIX7_iSetQrCode",
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern short SetQrCode(
            [MarshalAs(UnmanagedType.LPStr)]
            string pszPayload);

        /// <summary>
        /// Aborta a operação assíncrona atual.
        /// No exemplo oficial retorna void.
        /// </summary>
        [DllImport(
            DllName,
            EntryPoint = "PIX7_Abort",
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern void Abort();

        // =================================================
        // Helpers
        // =================================================

        /// <summary>
        /// Configura uma tag cujo valor é uma string.
        ///
        /// O buffer precisa existir durante toda a chamada nativa,
        /// por isso é liberado num bloco try/finally.
        /// </summary>
        internal static short SetTagString(
            ushort tag,
            string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // Converts to the system ANSI code page; characters outside it are not kept as they
            // are.
            IntPtr ptr =
                Marshal.StringToHGlobalAnsi(value);

            try
            {
                // int32_t PIX7_iSetTag(word uiTag, void *pValue);
                return SetTagNative(
                    tag,
                    ptr);
            }
            finally
            {
                // Freed right after the call returns, so the DLL must copy the string during
                // SetTag and not keep the pointer.
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Configura uma tag cujo valor é um ponteiro para função.
        ///
        /// O delegate passado deve permanecer vivo enquanto a DLL
        /// puder utilizar o callback. Por isso, em ShipayDefault,
        /// usamos um campo readonly chamado _logCallbackDelegate.
        /// </summary>
        internal static short SetTagCallback(
            ushort tag,
            Pix7LogCallback callback)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            // The pointer does not keep the delegate alive; the caller must hold a reference for
            // as long as the DLL may call it.
            IntPtr ptr =
                Marshal.GetFunctionPointerForDelegate(callback);

            // int32_t PIX7_iSetTag(word uiTag, void *pValue);
            return SetTagNative(
                tag,
                ptr);
        }

        /// <summary>
        /// Recupera uma tag short.
        ///
        /// Exemplo: PIX7_TAG_ASYNC_STATUS.
        /// </summary>
        internal static short GetTagShort(
            ushort tag,
            out short value)
        {
            // word = 2 bytes
            IntPtr ptr =
                Marshal.AllocHGlobal(2);

            try
            {
                // Pre-zeroed so a call that writes nothing yields value 0.
                Marshal.WriteInt16(
                    ptr,
                    0);

                // int32_t PIX7_iGetTag(word uiTag, void *pValue);
                short iRetorno =
                    GetTagNative(
                        tag,
                        ptr);

                // The value is read even when the call fails; check the return code before
                // trusting it.
                value =
                    Marshal.ReadInt16(ptr);

                return iRetorno;
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Recupera uma tag string.
        ///
        /// Exemplo: PIX7_TAG_STATICLIB.
        ///
        /// No exemplo oficial, STATICLIB usa buffer de 32 bytes.
        /// </summary>
        internal static short GetTagString(
            ushort tag,
            int bufferSize,
            out string value)
        {
            // bufferSize must include room for the terminating zero; PtrToStringAnsi reads until
            // the first zero byte.
            IntPtr ptr =
                Marshal.AllocHGlobal(bufferSize);

            try
            {
                // Zera todo o buffer antes da chamada.
                for (int i = 0; i < bufferSize; i++)
                {
                    Marshal.WriteByte(
                        ptr,
                        i,
                        0);
                }

                short iRetorno =
                    GetTagNative(
                        tag,
                        ptr);

                // If the DLL fills the whole buffer with no terminator, reading runs past the
                // allocation.
                value =
                    Marshal.PtrToStringAnsi(ptr);

                if (value == null)
                {
                    value = string.Empty;
                }

                return iRetorno;
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }
    }
}
