/*
 * Collects nine values for an ItemFatorConversaoSaida one call at a time and then builds the item
 * from them. Each Setar method stores its argument in the matching private field and returns the
 * same builder, so calls chain in any order. Criar then hands every field to the item's
 * nine-argument constructor. A value that is never set reaches the item as its type default: null
 * for strings, zero for numbers and false for flags.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    public class FatorConversaoSaidaFactory
    {
        /// <summary>
        /// The state is kept until Criar runs and is never cleared. Calling Criar again, or after
        /// more Setar calls, builds a new item from whatever values are current at that moment.
        /// </summary>
        private string _descricao;
        private double _fatorConversaoQuantidade;
        private bool _multiplicacao;
        private bool _calculaMetrosQuadrados;
        private bool _arredondar;
        private bool _calculaMetrosCubicos;
        private bool _utilizaPrecoAlternativo;
        private decimal _precoAlternativo;
        private string _codigoBarras;
       
        public virtual FatorConversaoSaidaFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual FatorConversaoSaidaFactory SetarFatorConversaoQuantidade(double fatorConversaoQuantidade)
        {
            _fatorConversaoQuantidade = fatorConversaoQuantidade;
            return this;
        }

        public virtual FatorConversaoSaidaFactory SetarMultiplicacao(bool multiplicacao)
        {
            _multiplicacao = multiplicacao;
            return this;
        }

        public virtual FatorConversaoSaidaFactory SetarCalculaMetrosQuadrados(bool calculaMetrosQuadrados)
        {
            _calculaMetrosQuadrados = calculaMetrosQuadrados;
            return this;
        }

        public virtual FatorConversaoSaidaFactory SetarCalculaMetrosCubicos(bool calculaMetrosCubicos)
        {
            _calculaMetrosCubicos = calculaMetrosCubicos;
            return this;
        }

        public virtual FatorConversaoSaidaFactory SetarArredondar(bool arredondar)
        {
            _arredondar = arredondar;
            return this;
        }

        public virtual FatorConversaoSaidaFactory SetarUtilizaPrecoAlternativo(bool utilizaPrecoAlternativo)
        {
            _utilizaPrecoAlternativo = utilizaPrecoAlternativo;
            return this;
        }

        public virtual FatorConversaoSaidaFactory SetarPrecoAlternativo(decimal precoAlternativo)
        {
            _precoAlternativo = precoAlternativo;
            return this;
        }

        public virtual FatorConversaoSaidaFactory SetarCodigoBarras(string codigoBarras)
        {
            _codigoBarras = codigoBarras;
            return this;
        }
     
        /// <summary>
        /// The arguments are positional and six of them are bool, so their order here must match
        /// the constructor's parameter order exactly. A swap would still compile and would silently
        /// exchange flags, for example arredondar and calculaMetrosCubicos.
        /// </summary>
        public virtual ItemFatorConversaoSaida Criar()
        {
            return new ItemFatorConversaoSaida(_descricao, _fatorConversaoQuantidade, _multiplicacao, _calculaMetrosQuadrados, _arredondar, _calculaMetrosCubicos, _utilizaPrecoAlternativo, _precoAlternativo, _codigoBarras);
        }

    }
}
