/*
 * Holds the nine plain, mutable values of one ItemFatorConversaoSaida, the element type of the
 * fatoresConversaoSaida sequence that Vasilhame's constructor forwards to Produto. Values arrive
 * in one of two ways: through the full constructor, which FatorConversaoSaidaFactory.Criar calls,
 * or through the public virtual setters after the parameterless constructor. No member validates
 * the values or relates them to one another.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    public class ItemFatorConversaoSaida 
    {
        /// <summary>
        /// Leaves every field at its type default: Descricao and CodigoBarras are null, the factor
        /// and the price are zero, and all flags are false.
        /// </summary>
        public ItemFatorConversaoSaida()
        {
        }
        #region Ctors
        /// <summary>
        /// Assigns through the virtual properties rather than the fields, so a subclass that
        /// overrides a setter sees each value during construction.
        /// </summary>
        public ItemFatorConversaoSaida(string descricao, double fatorConversaoQuantidade, bool multiplicacao, bool calculaMetrosQuadrados, bool arredondar, bool calculaMetrosCubicos, bool utilizaPrecoAlternativo, decimal precoAlternativo, string codigoBarras)
        {
            Descricao = descricao;
            FatorConversaoQuantidade = fatorConversaoQuantidade;
            Multiplicacao = multiplicacao;
            CalculaMetrosQuadrados = calculaMetrosQuadrados;
            Arredondar = arredondar;
            CalculaMetrosCubicos = calculaMetrosCubicos;
            UtilizaPrecoAlternativo = utilizaPrecoAlternativo;
            PrecoAlternativo = precoAlternativo;
            CodigoBarras = codigoBarras;
        }
        #endregion

        #region Atributos
        private string _descricao;

        public virtual string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        private double _fatorConversaoQuantidade;

        /// <summary>
        /// Any double is accepted, including zero, negative values and NaN. Nothing in this class
        /// checks the factor before it is used.
        /// </summary>
        public virtual double FatorConversaoQuantidade
        {
            get { return _fatorConversaoQuantidade; }
            set { _fatorConversaoQuantidade = value; }
        }

        private bool _multiplicacao;

        public virtual bool Multiplicacao
        {
            get { return _multiplicacao; }
            set { _multiplicacao = value; }
        }

        private bool _calculaMetrosQuadrados;

        public virtual bool CalculaMetrosQuadrados
        {
            get { return _calculaMetrosQuadrados; }
            set { _calculaMetrosQuadrados = value; }
        }

        private bool _calculaMetrosCubicos;

        public virtual bool CalculaMetrosCubicos
        {
            get { return _calculaMetrosCubicos; }
            set { _calculaMetrosCubicos = value; }
        }

        private bool _arredondar;

        public virtual bool Arredondar
        {
            get { return _arredondar; }
            set { _arredondar = value; }
        }

        private bool _utilizaPrecoAlternativo;

        public virtual bool UtilizaPrecoAlternativo
        {
            get { return _utilizaPrecoAlternativo; }
            set { _utilizaPrecoAlternativo = value; }
        }

        private decimal _precoAlternativo;
        /// <summary>
        /// Stored regardless of UtilizaPrecoAlternativo. This class keeps the two independent, so a
        /// price may be set while the flag is false.
        /// </summary>
        public virtual decimal PrecoAlternativo
        {
            get { return _precoAlternativo; }
            set { _precoAlternativo = value; }
        }

        private string _codigoBarras;
        public virtual string CodigoBarras
        {
            get { return _codigoBarras; }
            set { _codigoBarras = value; }
        }
        #endregion


        #region Metodos
        /// <summary>
        /// Has the same effect as setting Multiplicacao directly, and it also goes through the
        /// virtual property setter.
        /// </summary>
        public virtual void SetarMultiplicacao(bool multiplicacao)
        {
            Multiplicacao = multiplicacao;
        }
        #endregion
    }
}
