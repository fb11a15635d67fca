/*
 * Read-only settings for converting from XML files. It keeps five folder paths (purchase notes,
 * incoming NFe, outgoing NFe, NFCe and CFe) and two switches: use the last purchase price as the
 * cost price, and use the barcode as the identifier. The shared system, navigation and conversion
 * values go to ConfiguracaoDb.
 */
namespace TalriBex.Database.Models
{
    public class ConfiguracaoArquivoXmlDfeDb : ConfiguracaoDb
    {
        /// <summary>
        /// This calls the empty base constructor, so every path is null and every switch is false,
        /// and the get-only properties keep those values.
        /// </summary>
        public ConfiguracaoArquivoXmlDfeDb()
        {

        }
        /// <summary>
        /// The four base conversion switches come last here, after the two local switches, while
        /// ConfiguracaoDb takes them right after the navigation value. All seven booleans are
        /// positional, so two swapped arguments still compile.
        /// </summary>
        public ConfiguracaoArquivoXmlDfeDb(string sistema, string navegacaoPersonalizada, string caminhoArquivosNotasDeCompra, string caminhoArquivosNfeEntrada, string caminhoArquivosNfeSaida, string caminhoArquivosNfce, string caminhoArquivosCfe, bool utilizarPrecoUltimaCompraNoPrecoDeCusto, bool utilizarCodigoDeBarrasComoIdentificador, bool converterPessoa, bool converterProdutoEServico, bool converterMovimentacaoDeEntradaESaida, bool converterMovimentacaoFinanceira) : base(sistema, navegacaoPersonalizada, converterPessoa, converterProdutoEServico, converterMovimentacaoDeEntradaESaida, converterMovimentacaoFinanceira)
        {
            CaminhoArquivosNotasDeCompra = caminhoArquivosNotasDeCompra;
            CaminhoArquivosNfeEntrada = caminhoArquivosNfeEntrada;
            CaminhoArquivosNfeSaida = caminhoArquivosNfeSaida;
            CaminhoArquivosNfce = caminhoArquivosNfce;
            CaminhoArquivosCfe = caminhoArquivosCfe;
            UtilizarPrecoUltimaCompraNoPrecoDeCusto = utilizarPrecoUltimaCompraNoPrecoDeCusto;
            UtilizarCodigoDeBarrasComoIdentificador = utilizarCodigoDeBarrasComoIdentificador;
        }

        public string CaminhoArquivosNotasDeCompra { get; }
        public string CaminhoArquivosNfeEntrada { get; }
        public string CaminhoArquivosNfeSaida { get; }
        public string CaminhoArquivosNfce { get; }
        public string CaminhoArquivosCfe { get; }
        public bool UtilizarPrecoUltimaCompraNoPrecoDeCusto { get; }
        public bool UtilizarCodigoDeBarrasComoIdentificador { get; }
    }
}
