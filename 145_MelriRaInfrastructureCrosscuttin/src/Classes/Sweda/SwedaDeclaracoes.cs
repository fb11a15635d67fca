/*
 * Binds C# methods to functions exported by CONVECF.dll through platform invoke, with default
 * marshaling and no wrapping, so callers reach the Sweda library as static methods. Text goes as
 * ANSI strings, StringBuilder arguments are buffers the library fills up to their Capacity, and
 * ref and out ints are passed as pointers that the library writes through. Every function returns
 * an int, the library is loaded at the first call, and each binding uses the method name as the
 * export name.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda
{
    /// <summary>
    /// The functions of the Sweda fiscal printer library (CONVECF.dll) that the driver calls. The printer
    /// is a device reached through this library; where it is not installed the calls fail.
    /// </summary>
    public static class SwedaDeclaracoes
    {
        /// <summary>
        /// Every import names this constant. The file name is resolved by the Windows DLL search
        /// when the first function runs, and if it is not found that call throws
        /// DllNotFoundException.
        /// </summary>
        private const string Biblioteca = "CONVECF.dll";

        [DllImport(Biblioteca)]
        public static extern int ECF_AberturaDoDia(string parametro1, string parametro2);

        /// <summary>
        /// The payment method, the amount and the coupon number all go as text.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_AbreComprovanteNaoFiscalVinculado(string meioPagamento, string valor, string numeroCupom);

        [DllImport(Biblioteca)]
        public static extern int ECF_AbreCupom(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int ECF_AbreCupomMFD(string parametro1, string parametro2, string parametro3);

        [DllImport(Biblioteca)]
        public static extern int ECF_AbreRecebimentoNaoFiscalMFD(string cpf, string nome, string endereco);

        [DllImport(Biblioteca)]
        public static extern int ECF_AbreRelatorioGerencialMFD(string para_onde_ir);

        [DllImport(Biblioteca)]
        public static extern int ECF_AcionaGaveta();

        /// <summary>
        /// The indicator, modality and value all go as text, so the caller formats the amount
        /// before the call.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_AcrescimoDescontoItemMFD(string parametro1, string indicador, string modalidade, string valorAplicacao);

        [DllImport(Biblioteca)]
        public static extern int ECF_AcrescimoDescontoSubtotalRecebimentoMFD(string mensagem, string modalidade, string valorAplicacao);

        [DllImport(Biblioteca)]
        public static extern int ECF_AcrescimoItemNaoFiscalMFD(string parametro1, string indicador, string modalidade, string valorDescontoAcrescimo);

        [DllImport(Biblioteca)]
        public static extern int ECF_CancelaCupom();

        [DllImport(Biblioteca)]
        public static extern int ECF_CancelaItemGenerico(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int ECF_CancelaItemNaoFiscalMFD(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int ECF_CancelaRecebimentoNaoFiscalMFD(string parametro1, string parametro2, string parametro3);

        [DllImport(Biblioteca)]
        public static extern int ECF_ContadorComprovantesCreditoMFD(StringBuilder bufferRetorno);

        [DllImport(Biblioteca)]
        public static extern int ECF_ContadorCupomFiscalMFD(StringBuilder bufferRetorno);

        [DllImport(Biblioteca)]
        public static extern int ECF_ContadorRelatoriosGerenciaisMFD(StringBuilder bufferRetorno);

        [DllImport(Biblioteca)]
        public static extern int ECF_ContadoresTotalizadoresNaoFiscaisMFD(StringBuilder sb);

        [DllImport(Biblioteca)]
        public static extern int ECF_DadosReducaoMFD(string parametro1, StringBuilder sw);

        /// <summary>
        /// Three output buffers are filled in one call, and each needs its own Capacity set
        /// beforehand.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_DataHoraGravacaoUsuarioSWBasicoMFAdicional(StringBuilder dataHoraUsuario, StringBuilder dataHoraSoftwareBasico, StringBuilder mfAdicional);

        [DllImport(Biblioteca)]
        public static extern int ECF_DataHoraImpressora(StringBuilder dataEmissao, StringBuilder horaEmissao);

        [DllImport(Biblioteca)]
        public static extern int ECF_DataHoraReducao(StringBuilder data, StringBuilder hora);

        [DllImport(Biblioteca)]
        public static extern int ECF_DataMovimento(StringBuilder bufferRetorno);

        [DllImport(Biblioteca)]
        public static extern int ECF_DownloadMF(string nomeArquivo);

        /// <summary>
        /// The file name comes first and the two coo bounds sit in the middle, all as text. The
        /// order differs from ECF_ReproduzirMemoriaFiscalMFD, where the file names come last.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_DownloadMFD(string nomeArquivo, string parametro2, string coo_inicial, string coo_final, string parametro5);

        [DllImport(Biblioteca)]
        public static extern int ECF_EfetuaFormaPagamento(string formaPagamento, string valor);

        [DllImport(Biblioteca)]
        public static extern int ECF_EfetuaRecebimentoNaoFiscalMFD(string codigoTotalizadorNaoFiscal, string valorItem);

        [DllImport(Biblioteca)]
        public static extern int ECF_FechaComprovanteNaoFiscalVinculado();

        [DllImport(Biblioteca)]
        public static extern int ECF_FechaRecebimentoNaoFiscalMFD(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int ECF_FechaRelatorioGerencial();

        [DllImport(Biblioteca)]
        public static extern int ECF_FechamentoDoDia();

        /// <summary>
        /// The flags come back through a pointer to the caller's int. ref requires the variable to
        /// be assigned before the call, even though the library writes to it.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_FlagsFiscais(ref int retorno2);

        /// <summary>
        /// Same pointer passing as ECF_FlagsFiscais, with a separate export.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_FlagsFiscais3MFD(ref int flags);

        [DllImport(Biblioteca)]
        public static extern int ECF_GrandeTotal(StringBuilder bufferRetorno);

        [DllImport(Biblioteca)]
        public static extern int ECF_IdentificaConsumidor(string nome, string endereco, string cpf);

        [DllImport(Biblioteca)]
        public static extern int ECF_IniciaFechamentoCupom(string mensagemRodape, string modalidade, string valorDescontoAcrescimo);

        [DllImport(Biblioteca)]
        public static extern int ECF_LeituraMemoriaFiscalDataMFD(string dataInicio, string dataFim, string simplificado);

        [DllImport(Biblioteca)]
        public static extern int ECF_LeituraMemoriaFiscalReducaoMFD(string cooInicio, string cooFinal, string simplificado);

        [DllImport(Biblioteca)]
        public static extern int ECF_LeituraMemoriaFiscalSerialDataMFD(string dataInicio, string dataFim, string simplificado);

        [DllImport(Biblioteca)]
        public static extern int ECF_LeituraMemoriaFiscalSerialReducaoMFD(string cooInicio, string cooFinal, string simplificado);

        [DllImport(Biblioteca)]
        public static extern int ECF_LeituraX();

        [DllImport(Biblioteca)]
        public static extern int ECF_LigaDesligaJanelas(string parametro1, string parametro2);

        /// <summary>
        /// Three buffers, marca, modelo and tipo, are filled together, and each needs its own
        /// Capacity.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_MarcaModeloTipoImpressoraMFD(StringBuilder marca, StringBuilder modelo, StringBuilder tipo);

        [DllImport(Biblioteca)]
        public static extern int ECF_NomeiaRelatorioGerencialMFD(string parametro1, string descricao);

        /// <summary>
        /// The int goes by value ahead of the description text.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_NomeiaTotalizadorNaoSujeitoIcms(int parametro1, string descricao);

        [DllImport(Biblioteca)]
        public static extern int ECF_NumeroCaixa(StringBuilder sb);

        [DllImport(Biblioteca)]
        public static extern int ECF_NumeroCupom(StringBuilder bufferRetorno);

        [DllImport(Biblioteca)]
        public static extern int ECF_NumeroIntervencoes(StringBuilder bufferRetorno);

        [DllImport(Biblioteca)]
        public static extern int ECF_NumeroOperacoesNaoFiscais(StringBuilder bufferRetorno);

        [DllImport(Biblioteca)]
        public static extern int ECF_NumeroReducoes(StringBuilder bufferRetorno);

        [DllImport(Biblioteca)]
        public static extern int ECF_NumeroSerieMFD(StringBuilder sb);

        [DllImport(Biblioteca)]
        public static extern int ECF_NumeroSerieMemoriaMFD(StringBuilder bufferRetorno);

        [DllImport(Biblioteca)]
        public static extern int ECF_NumeroSubstituicoesProprietario(StringBuilder sb);

        /// <summary>
        /// The text comes first and the int second, passed by value.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_ProgramaAliquota(string parametro1, int parametro2);

        [DllImport(Biblioteca)]
        public static extern int ECF_ProgramaFormaPagamentoMFD(string descricao, string permiteStr);

        [DllImport(Biblioteca)]
        public static extern int ECF_Registry_AplMensagem1(string mD5);

        [DllImport(Biblioteca)]
        public static extern int ECF_Registry_AplMensagem2(string idaplicativo1);

        [DllImport(Biblioteca)]
        public static extern int ECF_RelatorioGerencial(string linha);

        /// <summary>
        /// Five positional strings, the last two named as file names, all passed as ANSI text.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_ReproduzirMemoriaFiscalMFD(string parametro1, string parametroInicial, string parametroFinal, string nomeArquivoDestino, string nomeArquivoMemoriaFita);

        [DllImport(Biblioteca)]
        public static extern int ECF_RetornaPath(StringBuilder getPath);

        [DllImport(Biblioteca)]
        public static extern int ECF_RetornoAliquotas(StringBuilder texto);

        /// <summary>
        /// Two overloads share the export name ECF_RetornoImpressoraMFD because the method name is
        /// the entry point. The overload chosen at compile time decides whether any arguments reach
        /// the native function.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_RetornoImpressoraMFD();

        /// <summary>
        /// This overload passes four ints by pointer, so the library can write a value back into
        /// each of the caller's variables.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_RetornoImpressoraMFD(ref int nAck, ref int nSt1, ref int nSt2, ref int nSt3);

        /// <summary>
        /// ECF_Sangria takes one text argument and ECF_Suprimento below takes two. Amounts go as
        /// text here, not as decimal as in the Epson library.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_Sangria(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int ECF_SubTotal(StringBuilder subTotal);

        [DllImport(Biblioteca)]
        public static extern int ECF_Suprimento(string parametro1, string parametro2);

        [DllImport(Biblioteca)]
        public static extern int ECF_TerminaFechamentoCupom(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int ECF_TotalizaRecebimentoMFD();

        /// <summary>
        /// Four output buffers are filled in one call, and each must be created with enough
        /// Capacity beforehand.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_UltimoDocumento(StringBuilder status, StringBuilder nLinhasComprovante, StringBuilder dataEmissao, StringBuilder horaEmissao);

        [DllImport(Biblioteca)]
        public static extern int ECF_UltimoItemVendido(StringBuilder bufferRetorno);

        [DllImport(Biblioteca)]
        public static extern int ECF_UsaComprovanteNaoFiscalVinculado(string linha);

        /// <summary>
        /// a is a text input and sb is the output buffer.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_ValorTotalizadorNaoFiscalMFD(string a, StringBuilder sb);

        [DllImport(Biblioteca)]
        public static extern int ECF_VendaBruta(StringBuilder totalVendaBruta);

        /// <summary>
        /// Nine positional strings, with quantity and value formatted as text before the call.
        /// unidadeMedida comes last here, while in EPSON_Fiscal_Vender_Item it follows the
        /// quantity.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_VendeItemDepartamento(string codigoItem, string descricaoItem, string tipoTributacao, string valorUnitario, string quantidade, string parametro6, string parametro7, string parametro8, string unidadeMedida);

        /// <summary>
        /// out means no value is passed in: the library writes status through a pointer, and the
        /// caller's variable need not be initialised. This is the only out parameter in the class.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_VerificaEstadoGaveta(out int status);

        [DllImport(Biblioteca)]
        public static extern int ECF_VerificaFormasPagamentoMFD(StringBuilder sb);

        [DllImport(Biblioteca)]
        public static extern int ECF_VerificaImpressoraLigada();

        [DllImport(Biblioteca)]
        public static extern int ECF_VerificaRelatorioGerencialMFD(StringBuilder sb);

        [DllImport(Biblioteca)]
        public static extern int ECF_VerificaTotalizadoresNaoFiscaisMFD(StringBuilder sb);

        [DllImport(Biblioteca)]
        public static extern int ECF_VerificaTotalizadoresParciaisMFD(StringBuilder bufferRetorno);

        /// <summary>
        /// status is an output buffer, so its Capacity must be set before the call.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int ECF_VerificaZPendente(StringBuilder status);

        [DllImport(Biblioteca)]
        public static extern int ECF_VersaoFirmwareMFD(StringBuilder sb);
    }
}
