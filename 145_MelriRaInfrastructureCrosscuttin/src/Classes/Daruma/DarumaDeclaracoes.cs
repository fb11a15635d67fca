/*
 * Binds C# methods to functions exported by DarumaFrameWork.dll through platform invoke, so the
 * rest of the driver calls the printer library as static methods of this class. Each method goes
 * straight to its native function with default marshaling: strings go in as ANSI text,
 * StringBuilder arguments are buffers the library writes into, and ref int arguments receive
 * integer outputs through a pointer. Every function returns an int, and
 * eInterpretarErro_ECF_Daruma and eInterpretarRetorno_ECF_Daruma take such an int code and write
 * text for it into a caller's buffer. The library is loaded at the first call, not when the class
 * is first touched.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Daruma
{
    /// <summary>
    /// The functions of the Daruma fiscal printer library (DarumaFrameWork.dll) that the driver calls. The printer
    /// is a device reached through this library; where it is not installed the calls fail.
    /// </summary>
    public static class DarumaDeclaracoes
    {
        /// <summary>
        /// Every import in the class names this constant, so all of them bind to one DLL. Windows
        /// looks up the bare file name through its normal DLL search when the first function is
        /// called, and if the file is not found that call throws DllNotFoundException instead of
        /// returning a code.
        /// </summary>
        private const string Biblioteca = "DarumaFrameWork.dll";

        /// <summary>
        /// No EntryPoint is given, so the runtime binds each method to the export of the same name,
        /// also trying the name with an A suffix for ANSI. Renaming a method here therefore breaks
        /// its binding, which shows up as EntryPointNotFoundException at its first call; this holds
        /// for every import below.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int confCadastrarPadrao_ECF_Daruma(string parametro1, string parametro);

        [DllImport(Biblioteca)]
        public static extern int eAbrirGaveta_ECF_Daruma();

        [DllImport(Biblioteca)]
        public static extern int eBuscarPortaVelocidade_ECF_Daruma();

        /// <summary>
        /// The StringBuilder is passed as a writable native buffer sized by its Capacity. The
        /// caller must create it with enough room before the call, and the text written up to the
        /// first null is copied back into it when the call returns.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int eInterpretarErro_ECF_Daruma(int codigoErro, StringBuilder descricao);

        [DllImport(Biblioteca)]
        public static extern int eInterpretarRetorno_ECF_Daruma(int codigoRetorno, StringBuilder descricao);

        /// <summary>
        /// The amount and the instalments go as ANSI text like the other two arguments, so the
        /// caller formats the numbers before the call and no numeric conversion happens on the
        /// managed side.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int iCCDAbrirSimplificado_ECF_Daruma(string formaPagamento, string parcelas, string coo, string valor);

        [DllImport(Biblioteca)]
        public static extern int iCCDFechar_ECF_Daruma();

        [DllImport(Biblioteca)]
        public static extern int iCCDImprimirTexto_ECF_Daruma(string linha);

        [DllImport(Biblioteca)]
        public static extern int iCFAbrirPadrao_ECF_Daruma();

        [DllImport(Biblioteca)]
        public static extern int iCFAbrir_ECF_Daruma(string parametro1, string parametro2, string parametro3);

        [DllImport(Biblioteca)]
        public static extern int iCFCancelarItem_ECF_Daruma(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int iCFCancelar_ECF_Daruma();

        [DllImport(Biblioteca)]
        public static extern int iCFEfetuarPagamentoFormatado_ECF_Daruma(string parametro1, string parametro2);

        [DllImport(Biblioteca)]
        public static extern int iCFEncerrarConfigMsg_ECF_Daruma(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int iCFIdentificarConsumidor_ECF_Daruma(string parametro1, string parametro2, string documentoConsumidor);

        [DllImport(Biblioteca)]
        public static extern int iCFLancarAcrescimoItem_ECF_Daruma(string parametro1, string descontoAcrescimo, string modelo);

        [DllImport(Biblioteca)]
        public static extern int iCFLancarDescontoItem_ECF_Daruma(string parametro1, string descontoAcrescimo, string modelo);

        [DllImport(Biblioteca)]
        public static extern int iCFTotalizarCupom_ECF_Daruma(string descontoAcrescimoCima, string modelo);

        /// <summary>
        /// The six strings are passed by position in the order written. Swapping two of them still
        /// compiles and runs, but it changes what the library receives.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int iCFVenderSemDesc_ECF_Daruma(string parametro1, string parametro2, string parametro3, string parametro4, string parametro5, string parametro6);

        [DllImport(Biblioteca)]
        public static extern int iCNFAbrirPadrao_ECF_Daruma();

        [DllImport(Biblioteca)]
        public static extern int iCNFAbrir_ECF_Daruma(string parametro1, string parametro2, string parametro3);

        [DllImport(Biblioteca)]
        public static extern int iCNFCancelarItem_ECF_Daruma(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int iCNFCancelar_ECF_Daruma();

        [DllImport(Biblioteca)]
        public static extern int iCNFEfetuarPagamentoFormatado_ECF_Daruma(string parametro1, string parametro2);

        [DllImport(Biblioteca)]
        public static extern int iCNFEncerrar_ECF_Daruma(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int iCNFReceber_ECF_Daruma(string formaPagamento, string parametro2, string aliquotaNomCod, string situacaoTrib);

        [DllImport(Biblioteca)]
        public static extern int iCNFTotalizarComprovante_ECF_Daruma(string tipo, string valor);

        [DllImport(Biblioteca)]
        public static extern int iImprimirCodigoBarras_ECF_Daruma(string parametro1, string parametro2, string parametro3, string parametro4, string informacao, string parametro6, string parametro7);

        [DllImport(Biblioteca)]
        public static extern int iLeituraX_ECF_Daruma();

        [DllImport(Biblioteca)]
        public static extern int iMFLerSerial_ECF_Daruma(string inicio, string final);

        [DllImport(Biblioteca)]
        public static extern int iMFLer_ECF_Daruma(string inicio, string final);

        /// <summary>
        /// The index goes as a 32-bit int by value, while iCFAbrir_ECF_Daruma and
        /// iCNFAbrir_ECF_Daruma take only text.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int iRGAbrirIndice_ECF_Daruma(int parametro1);

        [DllImport(Biblioteca)]
        public static extern int iRGFechar_ECF_Daruma();

        [DllImport(Biblioteca)]
        public static extern int iRGImprimirTexto_ECF_Daruma(string texto);

        [DllImport(Biblioteca)]
        public static extern int iReducaoZ_ECF_Daruma(string parametro1, string parametro2);

        [DllImport(Biblioteca)]
        public static extern int iSangria_ECF_Daruma(string parametro1, string parametro2);

        [DllImport(Biblioteca)]
        public static extern int iSuprimento_ECF_Daruma(string parametro1, string parametro2);

        [DllImport(Biblioteca)]
        public static extern int rCFSaldoAPagar_ECF_Daruma(StringBuilder retBuffer);

        [DllImport(Biblioteca)]
        public static extern int rCFSubTotal_ECF_Daruma(StringBuilder retBuffer);

        /// <summary>
        /// fimPapel goes by value, while retorno is passed as a pointer to the caller's variable,
        /// so the status arrives there separately from the int the call returns. ref also requires
        /// the variable to be assigned before the call.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int rConsultaStatusImpressoraInt_ECF_Daruma(int fimPapel, ref int retorno);

        /// <summary>
        /// Fills two separate buffers in one call, one named for the date and one for the time, and
        /// each needs its own Capacity set beforehand.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int rDataHoraImpressora_ECF_Daruma(StringBuilder datagetCalendario, StringBuilder horagetRelogio);

        [DllImport(Biblioteca)]
        public static extern int rEfetuarDownloadMFD_ECF_Daruma(string parametro1, string inicio, string final, string arquivoDownload);

        [DllImport(Biblioteca)]
        public static extern int rEfetuarDownloadMF_ECF_Daruma(string arquivoDownload);

        [DllImport(Biblioteca)]
        public static extern int rGerarEspelhoMFD_ECF_Daruma(string parametro1, string inicio, string fim);

        [DllImport(Biblioteca)]
        public static extern int rGerarRelatorio_ECF_Daruma(string parametro1, string parametro2, string data1, string data2);

        [DllImport(Biblioteca)]
        public static extern int rLerAliquotas_ECF_Daruma(StringBuilder buffer);

        [DllImport(Biblioteca)]
        public static extern int rLerCNF_ECF_Daruma(StringBuilder buffer);

        [DllImport(Biblioteca)]
        public static extern int rLerMeiosPagto_ECF_Daruma(StringBuilder resposta);

        [DllImport(Biblioteca)]
        public static extern int rLerRG_ECF_Daruma(StringBuilder nomeRelatorios);

        [DllImport(Biblioteca)]
        public static extern int rRetornarDadosReducaoZ_ECF_Daruma(StringBuilder tmpStr);

        [DllImport(Biblioteca)]
        public static extern int rRetornarInformacao_ECF_Daruma(string indice, StringBuilder sb);

        [DllImport(Biblioteca)]
        public static extern int rRetornarVendaBruta_ECF_Daruma(StringBuilder retBuffer);

        [DllImport(Biblioteca)]
        public static extern int rStatusGaveta_ECF_Daruma(ref int gaveta);

        /// <summary>
        /// Two outputs come back through pointers, one named for an error and one for a warning, in
        /// addition to the int the call returns.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int rStatusUltimoCmdInt_ECF_Daruma(ref int retornoErro, ref int retornoAviso);

        /// <summary>
        /// Takes no arguments, so the int it returns is the only thing the caller learns from it.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int rVerificarImpressoraLigada_ECF_Daruma();

        [DllImport(Biblioteca)]
        public static extern int regAlterarValor_Daruma(string parametro1, string caminho);

        /// <summary>
        /// Two text inputs go in and the output is written into texto, whose Capacity must be set
        /// before the call.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int regRetornaValorChave_DarumaFramework(string parametro1, string parametro2, StringBuilder texto);
    }
}
