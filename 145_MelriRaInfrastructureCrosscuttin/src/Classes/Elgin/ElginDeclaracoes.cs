/*
 * Exposes functions exported by elgin.dll to managed code as static extern methods, each tied to
 * its exported symbol through an explicit EntryPoint. No managed logic runs here: every call goes
 * straight into the native library and returns its int result unchanged for the caller to inspect.
 * Data comes back in three ways: through StringBuilder buffers the native side writes into,
 * through out or ref int parameters, and through the return value. Strings use the default
 * DllImport marshaling, which is ANSI, and the default platform calling convention, so every
 * argument's format and meaning is settled by the caller and the library.
 */
using System;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Elgin
{
    /// <summary>
    /// Holds only static extern members, so callers use it through the type name and instances
    /// would carry no state. Any ordering between these calls, and any session state, lives in the
    /// native library; nothing here tracks it. The runtime resolves elgin.dll on the first call to
    /// any member, not when the class loads. A missing DLL raises DllNotFoundException at that
    /// call, a missing export raises EntryPointNotFoundException, and a DLL built for a different
    /// process bitness raises BadImageFormatException.
    /// </summary>
    public class ElginDeclaracoes
    {
        /// <summary>
        /// A StringBuilder parameter is marshaled as a writable native buffer sized from the
        /// builder's Capacity. The native code writes into that buffer, and the managed text is
        /// rebuilt from it up to the first null character after the call returns. The caller
        /// therefore has to set enough Capacity before calling. An empty builder created with the
        /// default capacity gives the native side very little room.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_ContadorCupomFiscalMFD")]
        public static extern int Elgin_ContadorCupomFiscalMFD(System.Text.StringBuilder cuponsEmitidos);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_ContadorComprovantesCreditoMFD")]
        public static extern int Elgin_ContadorComprovantesCreditoMFD(System.Text.StringBuilder comprovantes);

        /// <summary>
        /// Like the other single-StringBuilder readers in this class, the result reaches managed
        /// code only as text. Any conversion to a number or date has to be done by the caller after
        /// checking the int return.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_NumeroCupom")]
        public static extern int Elgin_NumeroCupom(System.Text.StringBuilder numeroCupom);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_NumeroIntervencoes")]
        public static extern int Elgin_NumeroIntervencoes(System.Text.StringBuilder intervencoes);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_NumeroReducoes")]
        public static extern int Elgin_NumeroReducoes(System.Text.StringBuilder reducoes);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_DataMovimento")]
        public static extern int Elgin_DataMovimento(System.Text.StringBuilder dataMovimento);

        /// <summary>
        /// The total comes back as characters in the builder rather than as a numeric type. Its
        /// digit count and any implied decimal places are set by the native side, and the marshaler
        /// does not interpret them.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_GrandeTotal")]
        public static extern int Elgin_GrandeTotal(System.Text.StringBuilder grandeTotal);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_NumeroOperacoesNaoFiscais")]
        public static extern int Elgin_NumeroOperacoesNaoFiscais(System.Text.StringBuilder operacoes);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_ContadorRelatoriosGerenciaisMFD")]
        public static extern int Elgin_ContadorRelatoriosGerenciaisMFD(System.Text.StringBuilder relatorios);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_UltimoItemVendido")]
        public static extern int Elgin_UltimoItemVendido(System.Text.StringBuilder strNumUltItemVendido);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_SubTotal")]
        public static extern int Elgin_SubTotal(System.Text.StringBuilder subTotal);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_TotalDocTroco")]
        public static extern int Elgin_TotalDocTroco(System.Text.StringBuilder troco);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VendaBruta")]
        public static extern int Elgin_VendaBruta(System.Text.StringBuilder valor);

        /// <summary>
        /// Takes a plain int passed by value. Nothing on the managed side checks its range, so any
        /// value the caller passes reaches the native function as is.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_AcionaGuilhotinaMFD")]
        public static extern int Elgin_AcionaGuilhotinaMFD(int tipoDeCorte);

        /// <summary>
        /// Each managed string is copied to a null-terminated ANSI buffer for the length of the
        /// call. Characters outside the active code page can change during that conversion, and the
        /// native side cannot write anything back through these arguments.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_AbreRecebimentoNaoFiscalMFD")]
        public static extern int Elgin_AbreRecebimentoNaoFiscalMFD(string documento, string nome, string endereco);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_CancelaRecebimentoNaoFiscalMFD")]
        public static extern int Elgin_CancelaRecebimentoNaoFiscalMFD(string documento, string nome, string endereco);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_CancelaItemNaoFiscalMFD")]
        public static extern int Elgin_CancelaItemNaoFiscalMFD(string item);

        /// <summary>
        /// The amount travels as a string, so its formatting, such as decimal separator and digit
        /// count, is whatever text the caller builds. The marshaler performs no numeric conversion.
        /// For example, a caller's 10.5 formatted under two different cultures can reach the native
        /// side as two different strings.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_EfetuaFormaPagamento")]
        public static extern int Elgin_EfetuaFormaPagamento(string formaPagamento, string valor);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_FechaRecebimentoNaoFiscalMFD")]
        public static extern int Elgin_FechaRecebimentoNaoFiscalMFD(string mensagem);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_EfetuaRecebimentoNaoFiscalMFD")]
        public static extern int Elgin_EfetuaRecebimentoNaoFiscalMFD(string indiceTotalizador, string valor);

        /// <summary>
        /// All four arguments are input-only strings matched by position. Swapping two of them
        /// compiles without complaint because their types are identical.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_AcrescimoItemNaoFiscalMFD")]
        public static extern int Elgin_AcrescimoItemNaoFiscalMFD(string numItem, string tipoDescAcres, string tipoValor, string valor);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_AcrescimoDescontoSubtotalRecebimentoMFD")]
        public static extern int Elgin_AcrescimoDescontoSubtotalRecebimentoMFD(string flag, string tipo, string valor);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_AbreComprovanteNaoFiscalVinculado")]
        public static extern int Elgin_AbreComprovanteNaoFiscalVinculado(string formaPagamento, string valor, string numeroCupom);

        /// <summary>
        /// Takes no arguments, so the int it returns is the only outcome managed code receives from
        /// this call.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_FechaComprovanteNaoFiscalVinculado")]
        public static extern int Elgin_FechaComprovanteNaoFiscalVinculado();

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_UsaComprovanteNaoFiscalVinculado")]
        public static extern int Elgin_UsaComprovanteNaoFiscalVinculado(string linha);

        /// <summary>
        /// Like the other parameterless exports here, the native side gets no input from managed
        /// code, and its int result is the only thing returned.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_LeituraX")]
        public static extern int Elgin_LeituraX();

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_FechamentoDoDia")]
        public static extern int Elgin_FechamentoDoDia();

        /// <summary>
        /// The dates and the flag are passed as plain strings. Their expected layout is defined
        /// only by the native library, and nothing here checks or converts it.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_LeituraMemoriaFiscalData")]
        public static extern int Elgin_LeituraMemoriaFiscalData(string dataInicial, string dataFinal, string flagLeitura);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_LeituraMemoriaFiscalSerialData")]
        public static extern int Elgin_LeituraMemoriaFiscalSerialData(string dataInicial, string dataFinal, string flagLeitura);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_LeituraMemoriaFiscalReducao")]
        public static extern int Elgin_LeituraMemoriaFiscalReducao(string dataInic, string dataFinal, string flagLeitura);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_LeituraMemoriaFiscalSerialReducao")]
        public static extern int Elgin_LeituraMemoriaFiscalSerialReducao(string dataInic, string dataFinal, string flagLeitura);

        /// <summary>
        /// All five arguments, including the file name, are input-only ANSI strings. A path
        /// containing characters outside the active code page may reach the native side altered.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_DownloadMFD")]
        public static extern int Elgin_DownloadMFD(string cArquivo, string cTipoDownload, string cDadoInicial, string cDadoFinal, string cUsuario);

        /// <summary>
        /// The bool is marshaled with the default Win32 BOOL layout, a four-byte integer where
        /// false is 0 and true is 1.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_LeMemoriasBinario")]
        public static extern int Elgin_LeMemoriasBinario(string nomeArquivo, string serieEcf, bool aguardaConcluirLeitura);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_AbreRelatorioGerencialMFD")]
        public static extern int Elgin_AbreRelatorioGerencialMFD(string idRel);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_RelatorioGerencial")]
        public static extern int Elgin_RelatorioGerencial(string texRel);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_FechaRelatorioGerencial")]
        public static extern int Elgin_FechaRelatorioGerencial();

        /// <summary>
        /// Both the amount and the payment argument are strings, so the same formatting rules the
        /// caller applies to other amounts in this class apply here too.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_AberturaDoDia")]
        public static extern int Elgin_AberturaDoDia(string valor, string formaPagto);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_Suprimento")]
        public static extern int Elgin_Suprimento(string valor, string formaPagamento);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_Sangria")]
        public static extern int Elgin_Sangria(string valor);

        /// <summary>
        /// vinculo is an int passed by value, unlike most parameters in this class, which travel as
        /// strings.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_ProgramaAliquota")]
        public static extern int Elgin_ProgramaAliquota(string aliquota, int vinculo);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_ProgramaFormaPagamentoMFD")]
        public static extern int Elgin_ProgramaFormaPagamentoMFD(string formaPagamento, string operacaoTef);

        /// <summary>
        /// Mixes a by-value int index with a string. The related export declared next takes its
        /// index as a string instead, so each index has to be prepared in the form its own
        /// signature expects.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_NomeiaTotalizadorNaoSujeitoIcms")]
        public static extern int Elgin_NomeiaTotalizadorNaoSujeitoIcms(int indice, string totalizador);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_NomeiaRelatorioGerencialMFD")]
        public static extern int Elgin_NomeiaRelatorioGerencialMFD(string indice, string totalizador);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_AcionaGaveta")]
        public static extern int Elgin_AcionaGaveta();

        /// <summary>
        /// A null string here is marshaled as a null pointer rather than an empty string. Passing
        /// null and passing "" can therefore reach the native side differently.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_AbreCupom")]
        public static extern int Elgin_AbreCupom(string cpf);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_AbreCupomMFD")]
        public static extern int Elgin_AbreCupomMFD(string cpf, string nome, string endereco);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_CancelaCupom")]
        public static extern int Elgin_CancelaCupom();

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_CancelaItemGenerico")]
        public static extern int Elgin_CancelaItemGenerico(string numeroItem);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_IdentificaConsumidor")]
        public static extern int Elgin_IdentificaConsumidor(string cpf, string nome, string endereco);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_AcrescimoDescontoItemMFD")]
        public static extern int Elgin_AcrescimoDescontoItemMFD(string numItem, string acresDesc, string tipoAcresDEsc, string valor);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_IniciaFechamentoCupom")]
        public static extern int Elgin_IniciaFechamentoCupom(string acrescimoDesconto, string tipoAcrescimoDesconto, string valorAcrescimoDesconto);

        /// <summary>
        /// Nine input strings are passed positionally, including every numeric field. Callers must
        /// supply them in exactly this order because the marshaler matches arguments by position,
        /// not by name.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VendeItemDepartamento")]
        public static extern int Elgin_VendeItemDepartamento(string codigo, string descricao, string aliquota, string valorUnitario, string quantidade, string acrescimo, string desconto, string indiceDepartamento, string unidadeMedida);

        /// <summary>
        /// The parameter is named iRetorno, yet it is a StringBuilder, so it is marshaled as a text
        /// buffer like every other StringBuilder here and needs its Capacity set before the call.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VerificaTotalizadoresNaoFiscaisMFD")]
        public static extern int Elgin_VerificaTotalizadoresNaoFiscaisMFD(System.Text.StringBuilder iRetorno);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_ContadoresTotalizadoresNaoFiscaisMFD")]
        public static extern int Elgin_ContadoresTotalizadoresNaoFiscaisMFD(System.Text.StringBuilder contadores);

        /// <summary>
        /// Combines an input string with an output buffer. totalizador is only read by the native
        /// side, while valor must already have enough Capacity to receive the result.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_ValorTotalizadorNaoFiscal")]
        public static extern int Elgin_ValorTotalizadorNaoFiscal(string totalizador, System.Text.StringBuilder valor);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_ValorTotalizadorNaoFiscalMFD")]
        public static extern int Elgin_ValorTotalizadorNaoFiscalMFD(string totalizador, System.Text.StringBuilder valor);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_HabilitaDesabilitaRetornoEstendidoMFD")]
        public static extern int Elgin_HabilitaDesabilitaRetornoEstendidoMFD(string flag);

        /// <summary>
        /// With an out int, the runtime passes the address of the caller's variable for the native
        /// code to set. C# then treats that variable as definitely assigned whether or not the
        /// native code actually wrote to it.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VerificaEstadoGaveta")]
        public static extern int Elgin_VerificaEstadoGaveta(out int estado);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VerificaZPendente")]
        public static extern int Elgin_VerificaZPendente(out int flag);

        /// <summary>
        /// The value comes back as text in a builder, while the related checks declared just above
        /// return theirs through out int. Callers have to read each result in the form its
        /// signature uses.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VerificaSensorPoucoPapelMFD")]
        public static extern int Elgin_VerificaSensorPoucoPapelMFD(System.Text.StringBuilder flag);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VerificaImpressoraLigada")]
        public static extern int Elgin_VerificaImpressoraLigada();

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_FechaPortaSerial")]
        public static extern int Elgin_FechaPortaSerial();

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_ContadoresTotalizadoresNaoFiscais")]
        public static extern int Elgin_ContadoresTotalizadoresNaoFiscais(System.Text.StringBuilder contadores);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_ProgramaIdAplicativoMFD")]
        public static extern int Elgin_ProgramaIdAplicativoMFD(string nomeAplicativo);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VerificaRelatorioGerencialMFD")]
        public static extern int Elgin_VerificaRelatorioGerencialMFD(System.Text.StringBuilder iRetorno);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_ModeloImpressora")]
        public static extern int Elgin_ModeloImpressora(System.Text.StringBuilder modelo);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_AbrePortaSerial")]
        public static extern int Elgin_AbrePortaSerial();

        /// <summary>
        /// iCasasDecimais is the only by-value int in this signature; every other field is a string
        /// whose format is left to the caller. All nine arguments are positional, so their order
        /// has to match this declaration exactly.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VendeItem")]
        public static extern int Elgin_VendeItem(string strCodigo, string strDescricao, string strAliquota, string strTipoQuantidade, string strQuantidade, int iCasasDecimais, string strValorUnitario, string strTipoDesconto, string strDesconto);

        /// <summary>
        /// Two overloads bind this same export. This one takes the first argument as a raw IntPtr,
        /// so the caller supplies a native address itself, for example memory it allocated with
        /// Marshal.AllocHGlobal, and reads the result back from that memory afterwards.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_RetornoImpressora")]
        public static extern int Elgin_RetornoImpressora(IntPtr iErro, System.Text.StringBuilder strErrorMsg);

        /// <summary>
        /// This overload passes the address of a managed int instead, so the caller reads iErro
        /// directly after the call. C# overload resolution chooses between the two by argument
        /// type: ref x lands here, while an IntPtr lands on the overload above.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_RetornoImpressora")]
        public static extern int Elgin_RetornoImpressora(ref int iErro, System.Text.StringBuilder strErrorMsg);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_AcrescimoDescontoSubtotalMFD")]
        public static extern int Elgin_AcrescimoDescontoSubtotalMFD(string strFlag, string strTipo, string strValor);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_TerminaFechamentoCupom")]
        public static extern int Elgin_TerminaFechamentoCupom(string strMsgPromocional);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_ReducaoZ")]
        public static extern int Elgin_ReducaoZ(string strData, string strHora);

        /// <summary>
        /// Three IntPtr arguments let the caller pass native addresses it manages itself. Each
        /// pointer must stay valid for the length of the call.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VerificaEstadoImpressora")]
        public static extern int Elgin_VerificaEstadoImpressora(IntPtr iAck, IntPtr iSt1, IntPtr iSt2);

        /// <summary>
        /// Same export as the IntPtr form above. Here three managed ints are passed by reference,
        /// and each variable must be initialized before the call because C# requires that for ref.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VerificaEstadoImpressora")]
        public static extern int Elgin_VerificaEstadoImpressora(ref int iAck, ref int iSt1, ref int iSt2);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VerificaEstadoImpressoraMFD")]
        public static extern int Elgin_VerificaEstadoImpressoraMFD(IntPtr iAck, IntPtr iSt1, IntPtr iSt2, IntPtr iSt3);

        /// <summary>
        /// Four ref ints are written through by the native side. Their order determines which
        /// variable receives which value, so they have to follow this declaration's order.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VerificaEstadoImpressoraMFD")]
        public static extern int Elgin_VerificaEstadoImpressoraMFD(ref int iAck, ref int iSt1, ref int iSt2, ref int iSt3);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_NumeroCaixa")]
        public static extern int Elgin_NumeroCaixa(System.Text.StringBuilder strNumeroCaixa);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_DataHoraUltimoDocumentoMFD")]
        public static extern int Elgin_DataHoraUltimoDocumentoMFD(System.Text.StringBuilder strDataHora);

        /// <summary>
        /// Seven input-only strings are passed by position. Any argument left null is marshaled as
        /// a null pointer rather than an empty string.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_FormatoDadosMFD")]
        public static extern int Elgin_FormatoDadosMFD(string strOrigem, string strDestino, string strFormato, string strTipo, string strDadoInicial, string strDadoFinal, string strUsuario);

        /// <summary>
        /// The export name carries the RFD_ prefix instead of Elgin_, yet it is resolved from the
        /// same elgin.dll as the rest of this class.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "RFD_ConvertedaMFDData")]
        public static extern int RFD_ConvertedaMFDData(string dtIni, string dtFim);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "RFD_ConvertedaMFD")]
        public static extern int RFD_ConvertedaMFD(string crz);

        /// <summary>
        /// Two by-value ints sit between the string arguments. Their position is fixed, so a caller
        /// that swaps the order of the two ints gets no compile error.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_GeraRFDBinario")]
        public static extern int Elgin_GeraRFDBinario(string periodoInicial, string periodoFinal, int tipoPeriodo, int tipoLeitura, string nomeArquivo);

        /// <summary>
        /// No parameter is a StringBuilder, out or ref. The native side therefore cannot hand data
        /// back to managed code through this call except through the int it returns.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_GeraRegistrosSpedMFD")]
        public static extern int Elgin_GeraRegistrosSpedMFD(string arquivoMFD, string arquivoTXT, string dataInicial, string dataFinal, string perfil, string cfop, string codObsLancFiscal, string alicotaPis, string alicotaCofins);

        /// <summary>
        /// Fourteen positional arguments: one by-value int followed by thirteen strings. Every
        /// string is marshaled independently, and a null one is passed as a null pointer.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_RelatorioSintegraMFD")]
        public static extern int Elgin_RelatorioSintegraMFD(int sTipoRelatorios, string sArquivo, string sMes, string sAno, string sRazaoSocial, string sEndereco, string sNumero, string sComplemento, string sBairro, string sCidade, string sCEP, string sTelefone, string sFax, string sContato);

        /// <summary>
        /// A ref int must be initialized by the caller before the call, unlike the out int
        /// parameters above. The native side may both read it and overwrite it.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_StatusEstendidoMFD")]
        public static extern int Elgin_StatusEstendidoMFD(ref int iStatus);

        /// <summary>
        /// Two separate output buffers: each StringBuilder needs its own Capacity set, because the
        /// native code fills both in the same call.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_DataHoraImpressora")]
        public static extern int Elgin_DataHoraImpressora(System.Text.StringBuilder data, System.Text.StringBuilder hora);

        /// <summary>
        /// The result is written into the caller's int through ref. The caller has to initialize
        /// the variable first, and only its value after the call reflects what the native side
        /// stored.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_LeIndicadores")]
        public static extern int Elgin_LeIndicadores(ref int iRetorno);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_FlagsFiscais")]
        public static extern int Elgin_FlagsFiscais(ref int iRetorno);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_RetornoAliquotas")]
        public static extern int Elgin_RetornoAliquotas(System.Text.StringBuilder iRetorno);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VerificaIndiceAliquotasIss")]
        public static extern int Elgin_VerificaIndiceAliquotasIss(System.Text.StringBuilder iRetorno);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VerificaFormasPagamento")]
        public static extern int Elgin_VerificaFormasPagamento(System.Text.StringBuilder iRetorno);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VerificaFormasPagamentoMFD")]
        public static extern int Elgin_VerificaFormasPagamentoMFD(System.Text.StringBuilder iRetorno);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_TotalDiaTroco")]
        public static extern int Elgin_TotalDiaTroco(System.Text.StringBuilder iRetorno);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VerificaTotalizadoresNaoFiscais")]
        public static extern int Elgin_VerificaTotalizadoresNaoFiscais(System.Text.StringBuilder iRetorno);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VerificaTotalizadoresParciaisMFD")]
        public static extern int Elgin_VerificaTotalizadoresParciaisMFD(System.Text.StringBuilder iRetorno);

        /// <summary>
        /// index is only read by the native side, while descricao is filled with the result and
        /// needs sufficient Capacity beforehand.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_LeNomeRelatorioGerencial")]
        public static extern int Elgin_LeNomeRelatorioGerencial(string index, System.Text.StringBuilder descricao);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_DadosUltimaReducaoMFD")]
        public static extern int Elgin_DadosUltimaReducaoMFD(System.Text.StringBuilder iRetorno);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_ClicheProprietario")]
        public static extern int Elgin_ClicheProprietario(System.Text.StringBuilder iRetorno);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_NumeroLoja")]
        public static extern int Elgin_NumeroLoja(System.Text.StringBuilder iRetorno);

        /// <summary>
        /// Both builders are outputs filled in one call, and each has to be sized by the caller
        /// independently.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_CGC_IE")]
        public static extern int Elgin_CGC_IE(System.Text.StringBuilder iRetorno1, System.Text.StringBuilder iRetorno2);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_InscricaoMunicipalMFD")]
        public static extern int Elgin_InscricaoMunicipalMFD(System.Text.StringBuilder iRetorno);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_LeCodigoNacionalIdentificacaoECF")]
        public static extern int Elgin_LeCodigoNacionalIdentificacaoECF(System.Text.StringBuilder codNacional);

        /// <summary>
        /// Three output buffers are filled in a single call. An undersized builder for any one of
        /// them affects that value only, and the others are unaffected.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_MarcaModeloTipoImpressoraMFD")]
        public static extern int Elgin_MarcaModeloTipoImpressoraMFD(System.Text.StringBuilder marca, System.Text.StringBuilder modelo, System.Text.StringBuilder tipo);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_DataHoraSoftwareBasico")]
        public static extern int Elgin_DataHoraSoftwareBasico(System.Text.StringBuilder data, System.Text.StringBuilder hora);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_VersaoFirmware")]
        public static extern int Elgin_VersaoFirmware(System.Text.StringBuilder versao);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_NumeroSerie")]
        public static extern int Elgin_NumeroSerie(System.Text.StringBuilder nSerie);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_NumeroSubstituicoesProprietario")]
        public static extern int Elgin_NumeroSubstituicoesProprietario(System.Text.StringBuilder nProp);

        /// <summary>
        /// comando and parametro are input text, and the reply comes back in retorno. retorno's
        /// Capacity has to fit whatever reply the chosen command produces.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_ExecutaLeitura")]
        public static extern int Elgin_ExecutaLeitura(string comando, string parametro, System.Text.StringBuilder retorno);

        /// <summary>
        /// tipoPeriodo is a C# char. Under the default ANSI marshaling it is narrowed to a single
        /// byte, so a character outside the active code page does not arrive as typed.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_GeraArquivoATO17Binario")]
        public static extern int Elgin_GeraArquivoATO17Binario(string szArquivoBinario, string szArquivoTexto, string szPeriodoIni, string szPeriodoFIM, char tipoPeriodo, string szUsuario, string szTipoLeitura);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_DataHoraReducao")]
        public static extern int Elgin_DataHoraReducao(System.Text.StringBuilder data, System.Text.StringBuilder hora);

        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_CodigoBarrasCODE39MFD")]
        public static extern int Elgin_CodigoBarrasCODE39MFD(string informacao);

        /// <summary>
        /// Five ints are passed by value in this order. Their units and allowed ranges are set by
        /// the native library, and nothing on the managed side clamps or checks them.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("elgin.dll", EntryPoint = "Elgin_ConfiguraCodigoBarrasMFD")]
        public static extern int Elgin_ConfiguraCodigoBarrasMFD(int altura, int largura, int posicao, int fonte, int margem);
    }
}
