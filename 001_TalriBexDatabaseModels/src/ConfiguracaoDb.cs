/*
 * Base for the conversion settings classes. It holds the system name, a custom navigation value
 * and four switches choosing whether people, products and services, incoming and outgoing
 * movements, and financial movements are converted. Every property is get-only, so values are
 * fixed once the constructor finishes.
 */
namespace TalriBex.Database.Models
{
    public class ConfiguracaoDb 
    {
        /// <summary>
        /// Leaves both strings null and all four switches false. Subclasses that chain here cannot
        /// set them later.
        /// </summary>
        public ConfiguracaoDb()
        {

        }

        public ConfiguracaoDb(string sistema, string navegacaoPersonalizada, bool converterPessoa, bool converterProdutoEServico, bool converterMovimentacaoDeEntradaESaida, bool converterMovimentacaoFinanceira)
        {
            Sistema = sistema;
            NavegacaoPersonalizada = navegacaoPersonalizada;
            ConverterPessoa = converterPessoa;
            ConverterProdutoEServico = converterProdutoEServico;
            ConverterMovimentacaoDeEntradaESaida = converterMovimentacaoDeEntradaESaida;
            ConverterMovimentacaoFinanceira = converterMovimentacaoFinanceira;
        }

        public string Sistema { get; }
        public string NavegacaoPersonalizada { get; }
        public bool ConverterPessoa { get; }
        public bool ConverterProdutoEServico { get;  }
        public bool ConverterMovimentacaoDeEntradaESaida { get; }
        public bool ConverterMovimentacaoFinanceira { get; }
    }
}
