/*
 * Declares the native entry points the printer classes call. These cover the DLLG2 driver, the
 * Leitura.dll memory reader with its status query, ATO17.dll file generation and the CRT
 * floating-point control call. All DLLG2 functions take an integer channel as their first
 * argument, except IniciaDriver, which takes the port, and ConfiguraDriver, which takes only a
 * speed. _controlfpreset wraps _controlfp with the two constants declared at the end.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Zpm
{
    public static class ZpmDeclaracoes
    {
        /// <summary>
        /// Field order must match the native status structure, since a C# struct is laid out
        /// sequentially by default. The layout is five 32-bit unsigned values followed by an inline
        /// text buffer.
        /// </summary>
        public struct DllReadStatusData
        {
            public UInt32 NTamanhoStatus;
            public UInt32 NSituacaoAtual;
            public UInt32 NCodigoErro;
            public UInt32 LnTamanhoLeitura;
            public UInt32 LnProgressoLeitura;

            /// <summary>
            /// ByValTStr embeds a fixed 128-character buffer in the struct instead of a pointer.
            /// This keeps the struct size fixed, and the string read back ends at its first null.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 128)]
            public string SzSituacaoAtual;
        }


        /// <summary>
        /// No CharSet or CallingConvention is given, so DLLG2 entries use default ANSI string
        /// marshalling and the platform default convention. The Leitura and ATO17 entries instead
        /// declare Cdecl.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DLLG2.dll", EntryPoint = "DLLG2_IniciaDriver")]
        public static extern Int32 DLLG2_IniciaDriver(String porta);


        [System.Runtime.InteropServices.DllImport("DLLG2.dll", EntryPoint = "DLLG2_EncerraDriver")]
        public static extern Int32 DLLG2_EncerraDriver(Int32 canal);

        [System.Runtime.InteropServices.DllImport("DLLG2.dll", EntryPoint = "DLLG2_ConfiguraDriver")]
        public static extern Int32 DLLG2_ConfiguraDriver(Int32 velocidade);

        [System.Runtime.InteropServices.DllImport("DLLG2.dll", EntryPoint = "DLLG2_DefineTimeout")]
        public static extern void DLLG2_DefineTimeout(Int32 canal, Int32 timeOut);

        [System.Runtime.InteropServices.DllImport("DLLG2.dll", EntryPoint = "DLLG2_LimpaParams")]
        public static extern Int32 DLLG2_LimpaParams(Int32 canal);

        [System.Runtime.InteropServices.DllImport("DLLG2.dll", EntryPoint = "DLLG2_AdicionaParam")]
        public static extern Int32 DLLG2_AdicionaParam(Int32 canal, String parametro, String valor, Int32 tipo);

        [System.Runtime.InteropServices.DllImport("DLLG2.dll", EntryPoint = "DLLG2_ExecutaComando")]
        public static extern Int32 DLLG2_ExecutaComando(Int32 canal, String comando);

        /// <summary>
        /// The native side writes into the StringBuilder, so its capacity must be at least
        /// tamanhoNomeComando.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DLLG2.dll", EntryPoint = "DLLG2_LeRegistrador")]
        public static extern Int32 DLLG2_LeRegistrador(Int32 canal, String nomeRegistrador, System.Text.StringBuilder nomeComando, Int32 tamanhoNomeComando);

        [System.Runtime.InteropServices.DllImport("DLLG2.dll", EntryPoint = "DLLG2_ObtemCodErro")]
        public static extern Int32 DLLG2_ObtemCodErro(Int32 canal);

        [System.Runtime.InteropServices.DllImport("DLLG2.dll", EntryPoint = "DLLG2_TotalRetornos")]
        public static extern Int32 DLLG2_TotalRetornos(Int32 canal);

        /// <summary>
        /// Each StringBuilder must have capacity for the length passed right after it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DLLG2.dll", EntryPoint = "DLLG2_Retorno")]
        public static extern Int32 DLLG2_Retorno(Int32 canal, Int32 indice, StringBuilder nomeRetorno, int tamanhoRetorno, StringBuilder valorRetorno, int tamanhoValorRetorno);


        [System.Runtime.InteropServices.DllImport("Leitura.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "DLLReadLeMemorias")]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        public static extern int DLLReadLeMemorias([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] String porta, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] String nomeArquivo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] String numeroFabricacao, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] Boolean aguardaConcluirLeitura);

        [System.Runtime.InteropServices.DllImport("Leitura.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "DLLReadStatus")]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        public static extern int DLLReadStatus([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref DllReadStatusData dllReadStatusData);

        [System.Runtime.InteropServices.DllImport("ATO17.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "DLLATO17GeraArquivo")]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        public static extern int DLLATO17GeraArquivo([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] String arquivoBinario, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] String arquivoTexto, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] String periodoInicial, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] String periodoFinal, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I2)] Char tipoPeriodo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] String usuario, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] String tipoLeitura);

        [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern UInt32 _controlfp(UInt32 newcw, UInt32 mask);

        /// <summary>
        /// Reset the floating point control word to a default
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void _controlfpreset()
        {
            // _controlfp changes only the control-word bits selected by the mask. With mask
            // EmInvalid (0x10) only that bit is touched. McwEm (0x8001F) also has 0x10 set, so the
            // invalid-operation exception ends up masked and all other bits stay as they were.
            _controlfp(McwEm, EmInvalid);
        }
        /// <summary>
        /// MS crt math.h hex values
        /// see https://msdn.microsoft.com/en-us/library/e9b52ceh.aspx
        /// </summary>
        public const UInt32 McwEm = 524319;//0x0008001F;

        /// <summary>
        /// MS crt math.h hex values
        /// see https://msdn.microsoft.com/en-us/library/e9b52ceh.aspx
        /// </summary>
        public const UInt32 EmInvalid = 16;//0x00000010;
    }

}
