/*
 * Read-only settings for converting from DBF files. It passes the system name, custom navigation
 * and the four conversion switches to ConfiguracaoDb. It adds the DBF folder path, the issuer's
 * tax regime type, a postal-code address lookup switch and the line of business.
 */
namespace TalriBex.Database.Models
{
    public class ConfiguracaoArquivoDbfDb : ConfiguracaoDb
    {
        /// <summary>
        /// There is no parameterless constructor here, so every instance needs all ten values, and
        /// the get-only properties cannot change after construction.
        /// </summary>
        public ConfiguracaoArquivoDbfDb(string sistema, string navegacaoPersonalizada, bool converterPessoa, bool converterProdutoEServico, bool converterMovimentacaoDeEntradaESaida, bool converterMovimentacaoFinanceira, string caminhoArquivosDbf, string tipoRegimeTributarioEmitente, bool preencherEnderecoAtravesDaPesquisaDoCep, string ramoAtividade) : base(sistema, navegacaoPersonalizada, converterPessoa, converterProdutoEServico, converterMovimentacaoDeEntradaESaida, converterMovimentacaoFinanceira)
        {
            CaminhoArquivosDbf = caminhoArquivosDbf;
            TipoRegimeTributarioEmitente = tipoRegimeTributarioEmitente;
            PreencherEnderecoAtravesDaPesquisaDoCep = preencherEnderecoAtravesDaPesquisaDoCep;
            RamoAtividade = ramoAtividade;
        }

        public string CaminhoArquivosDbf { get; }
        public string TipoRegimeTributarioEmitente { get; }
        public bool PreencherEnderecoAtravesDaPesquisaDoCep { get; }
        public string RamoAtividade { get; }
    }
}
