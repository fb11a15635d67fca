using TalriBex.Framework.Systems.Interfaces;
using System.Windows;

namespace TalriBex.Framework.Systems
{
    /// <summary>
    /// Describes one source system: its database type and which kinds of data it can convert, given
    /// as WPF Visibility values that can be bound directly to the conversion screen.
    /// </summary>
    public class Sistema : ISistema
    {
        #region Propriedades

        /// <summary>
        /// Descricao do tipo de Banco de dados
        /// </summary>
        public string Descricao { get; }

        /// <summary>
        /// Tipo de Banco de Dados por exemplo: Firebird ou SQLServer
        /// </summary>
        public string TipoBancoDeDados { get; }

        /// <summary>
        /// Propiedade que informa ao Sistema se o ele pode converter os dados do antigo sistema para o Zenrizo
        /// </summary>
        public Visibility PodeConverterPessoa { get; }

        /// <summary>
        /// Propiedade que informa ao Sistema se o ele pode converter os dados do antigo sistema para o Zenrizo
        /// </summary>
        public Visibility PodeConverterProdutoEServico { get; }

        /// <summary>
        /// Propiedade que informa ao Sistema se o ele pode converter os dados do antigo sistema para o Zenrizo
        /// </summary>
        public Visibility PodeConverterMovimentacaoDeEntradaESaida { get; }

        /// <summary>
        /// Propiedade que informa ao Sistema se o ele pode converter os dados do antigo sistema para o Zenrizo
        /// </summary>
        public Visibility PodeConverterMovimentacaoFinanceira { get; }

        ///<summary>
        ///
        /// NavegacaoPersonalizada
        /// Permite que na janela de conversão, a tela apresente uma navegação personalizada.
        ///
        ///</summary>
        public string NavegacaoPersonalizada { get; }

        #endregion Propriedades

        #region Construtor padrao simples (utilizado pelo designer)

        /// <summary>
        /// Leaves every conversion option Collapsed and every text empty, so a default instance
        /// offers no conversion at all.
        /// </summary>
        public Sistema()
        {
            Descricao = string.Empty;
            TipoBancoDeDados = string.Empty;
            PodeConverterPessoa = Visibility.Collapsed;
            PodeConverterProdutoEServico = Visibility.Collapsed;
            PodeConverterMovimentacaoDeEntradaESaida = Visibility.Collapsed;
            PodeConverterMovimentacaoFinanceira = Visibility.Collapsed;
            NavegacaoPersonalizada = string.Empty;
        }

        #endregion Construtor padrao simples (utilizado pelo designer)

        #region Construtor

        /// <summary>
        /// Contrutor padrão
        /// </summary>
        /// <param name="descricao">Descrição da base de dados</param>
        /// <param name="tipoBancoDeDados">Firebird ou SQLServer</param>
        /// <param name="podeConverterPessoa">Diz se o sistema pode converter Pessoa</param>
        /// <param name="podeConverterProdutoEServico">Diz se o sistema pode converter Produto e Serviço</param>
        /// <param name="podeConverterMovimentacaoDeEntradaESaida">Diz se o sistema pode converter Movimentação de entrada e saida</param>
        /// <param name="podeConverterMovimentacaoFinanceira">Diz se o sistema pode converter de movimentações financeiras</param>
        protected Sistema(string descricao, string tipoBancoDeDados, Visibility podeConverterPessoa, Visibility podeConverterProdutoEServico, Visibility podeConverterMovimentacaoDeEntradaESaida, Visibility podeConverterMovimentacaoFinanceira, string navegacaoPersonalizada = "")
        {
            Descricao = descricao;
            TipoBancoDeDados = tipoBancoDeDados;
            PodeConverterPessoa = podeConverterPessoa;
            PodeConverterProdutoEServico = podeConverterProdutoEServico;
            PodeConverterMovimentacaoDeEntradaESaida = podeConverterMovimentacaoDeEntradaESaida;
            PodeConverterMovimentacaoFinanceira = podeConverterMovimentacaoFinanceira;
            // An empty string means the conversion window uses its standard navigation.
            NavegacaoPersonalizada = navegacaoPersonalizada;
        }

        #endregion Construtor
    }
}
