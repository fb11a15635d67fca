/*
 * Declares P/Invoke entry points into one native fiscal printer library, each static extern bound
 * to the export of the same name. Every function returns an int that the caller must check. The
 * library itself, not this code, gives that int its meaning. The runtime loads the DLL at the
 * first call, not when the class loads. A missing library therefore shows up as
 * DllNotFoundException from whichever method is called first, and a missing export as
 * EntryPointNotFoundException. Results come back in three ways: StringBuilder buffers the native
 * code fills, ref or out ints written back, and ref strings that the marshaller rebuilds after the
 * call.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech
{
    /// <summary>
    /// The functions of the Bematech fiscal printer library (BemaFI32.dll) that the driver calls. The printer
    /// is a device reached through this library; where it is not installed the calls fail.
    /// </summary>
    public static class BematechDeclaracoes
    {
        /// <summary>
        /// A const, so that every DllImport attribute names the same file; changing it here rebinds
        /// every declaration.
        /// </summary>
        private const string Biblioteca = "BemaFI32.dll";

        /// <summary>
        /// No CharSet is given, so strings go out as ANSI in the system code page, and characters
        /// outside that page are replaced. Because ExactSpelling is false, the runtime also tries
        /// the export name with an "A" suffix.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_AberturaDoDia(string parametro1, string parametro2);

        /// <summary>
        /// String arguments are copied into native memory for the call only, so nothing the library
        /// writes into them comes back.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_AbreComprovanteNaoFiscalVinculado(string formaPagamentoBematech, string valorBematech, string cooBematech);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_AbreCupom(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_AbreCupomMFD(string parametro1, string parametro2, string parametro3);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_AbreRecebimentoNaoFiscalMFD(string parametro1, string parametro2, string parametro3);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_AbreRelatorioGerencialMFD(string codigoRelatorioGerencial);

        /// <summary>
        /// Takes no arguments: the returned int is the only result.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_AcionaGaveta();

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_AcrescimoDescontoItemMFD(string numeroItemFormatado, string tipoDescontoAcrescimoTexto, string tipoValorOuPercentualTexto, string valorTexto);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_AcrescimoDescontoSubtotalRecebimentoMFD(string descontoBematech, string acrescimoBematech, string totalizador);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_AcrescimoItemNaoFiscalMFD(string parametro1, string tipoDescontoAcrescimo, string valorDescontoAcrescimo, string valor);

        /// <summary>
        /// The int parameters are passed by value as 32-bit integers, in the order declared here.
        /// The compiler never checks these signatures against the DLL, so a wrong type or order is
        /// only caught at run time, if at all.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_ArquivoMFD(string nomeArquivoBinario, string dadoInicial, string dadoFinal, string tipoDownloadBematech, string parametro5, int parametro6, string parametro7, string parametro8, int parametro9);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_CancelaCupom();

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_CancelaItemGenerico(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_CancelaItemNaoFiscalMFD(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_CancelaRecebimentoNaoFiscalMFD(string parametro1, string parametro2, string parametro3);

        /// <summary>
        /// Each StringBuilder must be created with a Capacity at least as large as the text the
        /// library writes, because the marshaller hands over a buffer of exactly that capacity. It
        /// then copies back the text up to the first null character.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_CGC_IE(StringBuilder cgc, StringBuilder inscricaoEstadual);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_CodigoBarrasCODE39MFD(string informacao);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_ConfiguraCodigoBarrasMFD(int parametro1, int parametro2, int parametro3, int parametro4, int parametro5);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_ContadorComprovantesCreditoMFD(string retorno);

        /// <summary>
        /// The same buffer rule applies to every StringBuilder parameter below. Clear or recreate
        /// the builder before reuse, since its content is passed in as well.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_ContadorCupomFiscalMFD(StringBuilder retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_ContadorRelatoriosGerenciaisMFD(StringBuilder retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_ContadoresTotalizadoresNaoFiscaisMFD(StringBuilder retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_DadosUltimaReducaoMFD(StringBuilder retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_DataHoraGravacaoUsuarioSWBasicoMFAdicional(StringBuilder data, StringBuilder hora, StringBuilder reservado);

        /// <summary>
        /// Two buffers are filled in one call, and each needs its own Capacity.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_DataHoraImpressora(StringBuilder status01, StringBuilder status02);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_DataHoraReducao(StringBuilder dataReducao, StringBuilder horaReducao);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_DataMovimento(StringBuilder retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_DownloadMF(string nomeArquivoBinario);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_DownloadMFCV0909(string nomeArquivoBinario, string parametro2, string parametro3, string parametro4);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_DownloadMFD(string nomeArquivoBinario, string tipoDownloadBematech, string dadoInicial, string dadoFinal, string parametro5);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_DownloadMFDCV0909(string nomeArquivoBinario, string parametro2, string parametro3, string parametro4);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_EfetuaFormaPagamento(string parametro1, string parametro2);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_EfetuaRecebimentoNaoFiscalCV0909(string parametro1, string valor);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_EfetuaRecebimentoNaoFiscalMFD(string parametro1, string totalizador);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_EspelhoMFD(string caminhoArquivo, string inicioCoo, string fimCoo, string parametro4, string parametro5, string parametro6, string parametro7);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_FechaComprovanteNaoFiscalVinculado();

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_FechaRecebimentoNaoFiscalMFD(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_FechaRelatorioGerencial();

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_FechamentoDoDia();

        /// <summary>
        /// With ref int, the caller's current value goes in and the library's value is written back
        /// into the same variable when the call returns.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_FlagsFiscais(ref int flags);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_FlagsFiscais3MFD(ref int flags);

        /// <summary>
        /// Parameters typed object are marshalled as COM VARIANTs by default, so a boxed DateTime
        /// arrives as a VARIANT date and a boxed string as a BSTR.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_FormatoDadosMF(string nomeArquivoBinario, string caminhoArquivo, string parametro3, string parametro4, string parametro5, object dataInicial, object dataFinal);

        /// <summary>
        /// For ref string, the runtime passes a pointer to a string pointer. After the call it
        /// builds a new managed string from whatever pointer the library leaves there, so the
        /// variable is replaced, not edited.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_GrandeTotal(ref string retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_HabilitaDesabilitaRetornoEstendidoMFD(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_IniciaFechamentoCupom(string tipoDescontoAcrescimoTexto, string tipoValorOuPercentualTexto, string valorTexto);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_InscricaoMunicipalMFD(ref string retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_LeituraMemoriaFiscalDataMFD(string dataInicialBematech, string dataFinalBematech, string simplificada);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_LeituraMemoriaFiscalReducaoMFD(string cooInicial, string cooFinal, string simplificada);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_LeituraMemoriaFiscalSerialDataMFD(string dataInicialBematech, string dataFinalBematech, string simplificada);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_LeituraMemoriaFiscalSerialReducaoMFD(string cooInicial, string cooFinal, string simplificada);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_LeituraX();

        /// <summary>
        /// Three buffers are filled in one call, each of them sized by the caller.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_MarcaModeloTipoImpressoraMFD(StringBuilder fabricante, StringBuilder modelo, StringBuilder tipo);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_ModeloImpressora(StringBuilder retorno);

        /// <summary>
        /// The caller reads back an int through this ref parameter; whatever value was passed in
        /// also reaches the library.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_MonitoramentoPapel(ref int papelAcabando);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_NomeiaRelatorioGerencialCV0909(string parametro1, string descricao);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_NomeiaRelatorioGerencialMFD(string parametro1, string descricao);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_NomeiaTotalizadorNaoSujeitoIcms(int parametro1, string descricao);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_NomeiaTotalizadorNaoSujeitoIcmsCV0909(int indice, string descricao, string tipoRecebimento);

        /// <summary>
        /// Marshalled the same way as the other ref string parameters: a new managed string is read
        /// back after the call.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_NumeroCaixa(ref string valorLevado);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_NumeroCupom(ref string retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_NumeroIntervencoes(ref string retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_NumeroOperacoesNaoFiscais(ref string retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_NumeroReducoes(ref string retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_NumeroSerieMFD(StringBuilder retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_NumeroSubstituicoesProprietario(ref string retorno);

        /// <summary>
        /// The string goes in as ANSI and the int as a 32-bit value; nothing comes back except the
        /// return code.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_ProgramaAliquota(string aliquotaString, int tipoTributo);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_ProgramaFormaPagamentoMFD(string descricao, string vinculado);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_ProgramaIdAplicativoMFD(string idAplicativo);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_RelatorioGerencial(string texto);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_RetornoAliquotas(StringBuilder retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_RetornoAliquotasCV0909(StringBuilder indiceAliquotasString);

        /// <summary>
        /// Four separate ints are written back in one call, so all four variables must exist before
        /// it.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_RetornoImpressoraMFD(ref int acknowledge, ref int st1, ref int st2, ref int st3);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_Sangria(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_StatusEstendidoMFD(ref int flags);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_SubTotal(ref string retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_SubTotalizaRecebimentoMFD();

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_Suprimento(string parametro1, string parametro2);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_TerminaFechamentoCupom(string btexto);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_TotalizaRecebimentoMFD();

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_UltimoItemVendido(ref string retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_UsaComprovanteNaoFiscalVinculado(string texto);

        /// <summary>
        /// Mixes an input string with an output buffer: only the StringBuilder carries data back.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_ValorTotalizadorNaoFiscalMFD(string totalizador, StringBuilder retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_VendaBruta(StringBuilder retorno);

        /// <summary>
        /// The bool is marshalled as a 4-byte Win32 BOOL by default, with false sent as 0 and true
        /// as 1.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_VendeItemArredondamentoMFD(string codigo, string descricao, string aliquota, string unidade, string quantidade, string valorUnitario, string parametro7, string parametro8, bool parametro9);

        /// <summary>
        /// The int here is passed by value, unlike the ref ints elsewhere, so nothing comes back
        /// through it.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_VendeItemCV0909(string codigo, string descricao, string aliquota, string quantidade, int casasDecimaisQuantidade, string valorUnitario, string unidadeMedida, string parametro8, string parametro9);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_VendeItemDepartamento(string codigoBematech, string descricao, string aliquotaIcm, string valorUnitario, string quantidade, string parametro6, string parametro7, string parametro8, string unidadeMedida);

        /// <summary>
        /// An out int passes no value in: the variable only receives what the library writes, and
        /// C# requires no initial value.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_VerificaEstadoGaveta(out int estado);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_VerificaFormasPagamentoMFD(StringBuilder retorno);

        /// <summary>
        /// Takes no arguments, so the returned int is the only signal.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_VerificaImpressoraLigada();

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_VerificaIndiceAliquotasIss(StringBuilder retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_VerificaRelatorioGerencialMFD(StringBuilder retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_VerificaTotalizadoresNaoFiscaisCV0909(StringBuilder descricaoTotalizadoresNaoFiscais);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_VerificaTotalizadoresNaoFiscaisMFD(StringBuilder retorno);

        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_VerificaTotalizadoresParciaisMFD(StringBuilder retorno);

        /// <summary>
        /// The flag comes back as text in the buffer, not as an int, so the caller must parse it.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_VerificaZPendente(StringBuilder flag);

        /// <summary>
        /// Same buffer rule as the other StringBuilder outputs: size Capacity before the call.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int Bematech_FI_VersaoFirmwareMFD(StringBuilder retorno);
    }
}
