/*
 * Binds C# methods to functions exported by InterfaceEpson.dll through platform invoke, with
 * default marshaling and no wrapping, so callers reach the Epson library as static methods. Text
 * arguments go as ANSI strings, bool arguments as 4-byte Win32 BOOL values, decimal as a 16-byte
 * DECIMAL structure, and StringBuilder arguments as buffers the library fills, sized by their
 * Capacity. Each function returns an int. The library is loaded at the first call, and if it is
 * absent that call throws DllNotFoundException.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Epson
{
    /// <summary>
    /// The functions of the Epson fiscal printer library (InterfaceEpson.dll) that the driver calls. The printer
    /// is a device reached through this library; where it is not installed the calls fail.
    /// </summary>
    public static class EpsonDeclaracoes
    {
        /// <summary>
        /// Every import names this constant, and each binds to the export with its own method name.
        /// A method renamed here no longer finds its export and throws EntryPointNotFoundException
        /// at its first call.
        /// </summary>
        private const string Biblioteca = "InterfaceEpson.dll";

        [DllImport(Biblioteca)]
        public static extern int EPSON_Aguardar_Impressao();

        [DllImport(Biblioteca)]
        public static extern int EPSON_Cheque_Configurar_Moeda(string parametro1, string parametro2);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Cheque_ImprimirEX(string codigoBanco, string valorCheque, int parametro3, string nomeFavorecido, string cidade, string data, string parametro7);

        /// <summary>
        /// isencao crosses as a 4-byte BOOL, where nonzero means true, not as a one-byte C bool.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_Config_Aliquota(string param, bool isencao);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Config_Forma_PagamentoEX(bool permiteVinculado, string descricao);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Config_Habilita_EAD(bool parametro1);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Config_Mensagem_Aplicacao(string md5, string idAplicativo);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Config_Relatorio_Gerencial(string descricao);

        /// <summary>
        /// The description goes in as text, and retorno is passed by pointer so the library can
        /// write an int back into the caller's variable. The int the call returns is a separate
        /// result.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_Config_Totalizador_NaoFiscal(string descricao, ref int retorno);

        /// <summary>
        /// Three text inputs go in, and numeroTotalizador is passed by pointer so the library can
        /// write the number back into the caller's variable.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_ESC_ECF_Config_Totalizador_NaoFiscal(string parametro1, string descricao, string tipo, ref int numeroTotalizador);

        /// <summary>
        /// The discount and percentage flags travel here as strings, whereas
        /// EPSON_Fiscal_Desconto_Acrescimo_ItemEX takes them as bool. A flag passed to this
        /// function must be written as text, not as a .NET bool.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_ESC_ECF_Desconto_Acrescimo_ItemEX(string ehDesconto, string ehPercentual, string valorTexto, string numeroItemTexto);

        [DllImport(Biblioteca)]
        public static extern int EPSON_ESC_ECF_Desconto_Acrescimo_SubtotalEX(string parametro1, string parametro2, string valorTexto);

        [DllImport(Biblioteca)]
        public static extern int EPSON_ESC_ECF_Fiscal_Abrir_CupomEX(string documento, string nome, string endereco);

        [DllImport(Biblioteca)]
        public static extern int EPSON_ESC_ECF_Fiscal_Cancelar_ItemEX(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int EPSON_ESC_ECF_Fiscal_Fechar_CupomEX(string parametro1, string parametro2, string mensagemFormatada);

        /// <summary>
        /// The two dates go as text, so no DateTime conversion happens on the managed side;
        /// EPSON_ESC_ECF_Obter_Binario_MFD below has the same four-string shape.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_ESC_ECF_Obter_Binario_MF(string parametro1, string dataInicial, string dataFinal, string parametro4);

        [DllImport(Biblioteca)]
        public static extern int EPSON_ESC_ECF_Obter_Binario_MFD(string parametro1, string dataInicial, string dataFinal, string parametro4);

        /// <summary>
        /// Two text inputs and one output buffer; linha must be allocated with enough Capacity
        /// before the call.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_ESC_ECF_Obter_Dados(string parametro1, string parametro2, StringBuilder linha);

        [DllImport(Biblioteca)]
        public static extern int EPSON_ESC_ECF_RelatorioFiscal_RZ(string parametro1, string parametro2, string parametro3, StringBuilder mapaResumo);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Fecha_Relatorio();

        /// <summary>
        /// Four strings plus a trailing int passed by value. EPSON_Fiscal_Dados_Consumidor below
        /// has the same signature.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_Fiscal_Abrir_Cupom(string documento, string nome, string endereco1, string endereco2, int parametro5);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Fiscal_Cancelar_Cupom();

        [DllImport(Biblioteca)]
        public static extern int EPSON_Fiscal_Cancelar_ItemEX(int numeroItem, string parametro2);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Fiscal_Dados_Consumidor(string documento, string nome, string endereco1, string endereco2, int parametro5);

        /// <summary>
        /// The item number and value go as text and the int in the middle by value, while the two
        /// flags cross as 4-byte BOOL values.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_Fiscal_Desconto_Acrescimo_ItemEX(string numeroItemTexto, string valorTexto, int parametro3, bool ehDesconto, bool ehPercentual);

        /// <summary>
        /// The value text comes first here, while EPSON_NaoFiscal_SubTotal_Desconto puts its first
        /// flag before the value.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_Fiscal_Desconto_Acrescimo_Subtotal(string valorTexto, int parametro2, bool ehDesconto, bool ehPercentual);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Fiscal_Fechar_CupomEX(string mensagemFormatada);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Fiscal_Finalizar_Cupom();

        [DllImport(Biblioteca)]
        public static extern int EPSON_Fiscal_LancarDescAcrFlutuanteItem(string parametro1, string parametro2, string valorTexto);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Fiscal_Obter_SubTotal(StringBuilder subTotal);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Fiscal_Pagar_Cupom(string descricaoTexto, string valorTexto);

        /// <summary>
        /// Twelve positional strings, with every number already formatted as text. An argument in
        /// the wrong position still compiles and runs, but it changes what the library receives.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_Fiscal_Vender_Item(string codigoTexto, string descricaoTexto, string quantidadeTexto, string unidadeMedidaTexto, string precoUnitarioTexto, string parametro6, string parametro7, string parametro8, string aliquotaTexto, string parametro10, string parametro11, string parametro12);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Impressora_Abrir_Gaveta();

        [DllImport(Biblioteca)]
        public static extern int EPSON_NaoFiscal_Abrir(string valorTexto, string descricaoTexto, string parcelasTexto);

        [DllImport(Biblioteca)]
        public static extern int EPSON_NaoFiscal_Abrir_Comprovante(int parametro1);

        [DllImport(Biblioteca)]
        public static extern int EPSON_NaoFiscal_Cancelar_Comprovante();

        [DllImport(Biblioteca)]
        public static extern int EPSON_NaoFiscal_Cancelar_Item(int numeroItem);

        [DllImport(Biblioteca)]
        public static extern int EPSON_NaoFiscal_Efetuar_Pagamento(string descricaoTexto, string valorTexto);

        [DllImport(Biblioteca)]
        public static extern int EPSON_NaoFiscal_Enderecar_Cliente(string documento, string nome, string endereco1, string endereco2);

        [DllImport(Biblioteca)]
        public static extern int EPSON_NaoFiscal_Enviar_Mensagem_Adicional(string mensagemFormatada);

        [DllImport(Biblioteca)]
        public static extern int EPSON_NaoFiscal_Fechar();

        [DllImport(Biblioteca)]
        public static extern int EPSON_NaoFiscal_Fechar_Com_Autenticacao();

        /// <summary>
        /// Five ints by value, followed by informacao as text, all reaching the library in exactly
        /// this order.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_NaoFiscal_Imprimir_Codigo_Barras(int parametro1, int parametro2, int parametro3, int parametro4, int parametro5, string informacao);

        [DllImport(Biblioteca)]
        public static extern int EPSON_NaoFiscal_Imprimir_Info_TEF(string parteTexto);

        [DllImport(Biblioteca)]
        public static extern int EPSON_NaoFiscal_Imprimir_Linha(string parametro1);

        [DllImport(Biblioteca)]
        public static extern int EPSON_NaoFiscal_Imprimir_LinhaEX(string linha);

        [DllImport(Biblioteca)]
        public static extern int EPSON_NaoFiscal_Lancar_Item(string valorTexto, string indiceTexto);

        [DllImport(Biblioteca)]
        public static extern int EPSON_NaoFiscal_Pagamento(string descricaoTexto, string valorTexto, int parametro3, string parametro4, string parametro5);

        /// <summary>
        /// Both flags cross as 4-byte BOOLs with the value text between them.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_NaoFiscal_SubTotal_Desconto(bool ehDesconto, string valorTexto, bool ehPercentual);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Arquivo_Binario_MF(string caminhoArquivo);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Arquivo_Binario_MFD(string caminhoArquivo);

        /// <summary>
        /// The dates and names go as text, and the int in the middle goes by value.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Arquivos_Binarios(string dataInicio, string dataFim, int parametro3, string nomeArquivo, string parametro5);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Contadores(StringBuilder contador);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Dados_ImpressoraEX(StringBuilder dadosImp);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Dados_Jornada(StringBuilder buffer);

        /// <summary>
        /// Four ints by value sit between the two text inputs and the output path, and all are
        /// positional.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Dados_MF_MFD(string crzInicio, string crzFim, int parametro3, int parametro4, int parametro5, int parametro6, string caminhoArquivoSaida);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Dados_Ultima_RZ(StringBuilder buffer);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Data_Hora_Jornada(StringBuilder sb);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Desconto_Iss(StringBuilder desconto);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Estado_Cupom(StringBuilder buffer);

        /// <summary>
        /// Four output buffers are filled in one call, and each StringBuilder needs enough Capacity
        /// of its own before the call.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Estado_ImpressoraEX(StringBuilder status, StringBuilder fiscalStatus, StringBuilder printerStatus, StringBuilder mensagemErro);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_GrandeTotal(StringBuilder szGt);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Hora_Relogio(StringBuilder data);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Informacao_Item(string parametro1, StringBuilder sb);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Numero_ECF_Loja(StringBuilder numero);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Numero_Ultimo_Item(StringBuilder numeroUltimoItem);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Numero_Usuario(StringBuilder numero);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Tabela_Aliquotas(StringBuilder sbCota);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Tabela_NaoFiscais(StringBuilder buffer);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Tabela_Pagamentos(StringBuilder buffer);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Tabela_Relatorios_Gerenciais(StringBuilder buffer);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Total_Acrescimos(StringBuilder totalAcrescimos);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Total_Cancelado(StringBuilder totalCancelamentos);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Total_Descontos(StringBuilder totalDescontos);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Total_JornadaEX(string parametro1, string parametro2, StringBuilder sbTotJornada);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Valores_Cupom(StringBuilder listaValorCupom);

        /// <summary>
        /// Two output buffers, each sized by its own Capacity.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Venda_Bruta(StringBuilder sb, StringBuilder sb2);

        /// <summary>
        /// Three output buffers, one named for the version and two for its date and time, are
        /// filled together.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_Obter_Versao_SWBasicoEX(StringBuilder versao, StringBuilder dataSWB, StringBuilder horaSWB);

        [DllImport(Biblioteca)]
        public static extern int EPSON_RelatorioFiscal_Abrir_Jornada();

        [DllImport(Biblioteca)]
        public static extern int EPSON_RelatorioFiscal_LeituraX();

        /// <summary>
        /// Two dates as text, an int for estilo, a StringBuilder the library writes into, a
        /// destination path and two more ints, all positional. buffer must have its Capacity set
        /// beforehand.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_RelatorioFiscal_Leitura_MF(string dataInicialMfContruida, string dataFinalMfContruida, int estilo, StringBuilder buffer, string caminhoArquivoDestino, int parametro6, int parametro7);

        /// <summary>
        /// Two text inputs and an int by value come before valorTexto, which despite its name is an
        /// output buffer that needs its Capacity set.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_RelatorioFiscal_RZ(string parametro1, string parametro2, int parametro3, StringBuilder valorTexto);

        [DllImport(Biblioteca)]
        public static extern int EPSON_Relatorio_Nao_Fiscal(string indice);

        /// <summary>
        /// The amount is marshaled by value as a 16-byte DECIMAL structure, not as text or a
        /// double, so it keeps full .NET decimal precision across the call.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_Sangria(decimal valor);

        /// <summary>
        /// Takes no arguments; EPSON_Serial_Fechar_Porta below is its no-argument counterpart.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_Serial_Abrir_PortaEX();

        [DllImport(Biblioteca)]
        public static extern int EPSON_Serial_Fechar_Porta();

        /// <summary>
        /// Uses the same DECIMAL marshaling as EPSON_Sangria.
        /// </summary>
        [DllImport(Biblioteca)]
        public static extern int EPSON_Suprimento(decimal valor);
    }
}
