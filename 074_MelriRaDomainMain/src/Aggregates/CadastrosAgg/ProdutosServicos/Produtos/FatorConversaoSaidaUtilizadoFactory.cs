/*
 * Gathers the thirteen values of an output conversion factor through chained setters. Criar then
 * passes them, in a fixed order, to the FatorConversaoSaida constructor. Each setter overwrites
 * one field and returns the same instance. The factory checks nothing and derives nothing, and
 * values stay in place between Criar calls on one instance.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    public class FatorConversaoSaidaUtilizadoFactory
    {
        /// <summary>
        /// Unset fields reach the constructor as defaults: null for the strings, zero for the
        /// numbers and false for the flags.
        /// </summary>
        private string descricao;
        /// <summary>
        /// The only double among the numeric fields; it is passed through unchanged, without
        /// conversion to decimal.
        /// </summary>
        private double fatorConversaoQuantidade;
        private bool multiplicacao;
        private bool calculaMetrosQuadrados;
        /// <summary>
        /// These flags are independent, and the factory does not reconcile combinations such as
        /// square and cubic metres both being true.
        /// </summary>
        private bool arredondar;
        private bool calculaMetrosCubicos;
        private bool utilizaPrecoAlternativo;
        /// <summary>
        /// Stored whether or not utilizaPrecoAlternativo is true; both values go to the constructor
        /// side by side.
        /// </summary>
        private decimal precoAlternativo;
        private string codigoBarras;
        /// <summary>
        /// Kept separate from the three dimensions below; the factory does not compute area or
        /// volume from comprimento, largura and profundidade.
        /// </summary>
        private decimal quantidadeAreaVolume;
        private decimal comprimento;
        private decimal largura;
        private decimal profundidade;

        /// <summary>
        /// Setters accept any value, including null or empty text, without checks.
        /// </summary>
        public virtual FatorConversaoSaidaUtilizadoFactory SetarDescricao(string descricao)
        {
            this.descricao = descricao;
            return this;
        }

        public virtual FatorConversaoSaidaUtilizadoFactory SetarFatorConversaoQuantidade(double fatorConversaoQuantidade)
        {
            this.fatorConversaoQuantidade = fatorConversaoQuantidade;
            return this;
        }
        
        public virtual FatorConversaoSaidaUtilizadoFactory SetarMultiplicacao(bool multiplicacao)
        {
            this.multiplicacao = multiplicacao;
            return this;
        }

        public virtual FatorConversaoSaidaUtilizadoFactory SetarCalculaMetrosQuadrados(bool calculaMetrosQuadrados)
        {
            this.calculaMetrosQuadrados = calculaMetrosQuadrados;
            return this;
        }

        public virtual FatorConversaoSaidaUtilizadoFactory SetarArredondar(bool arredondar)
        {
            this.arredondar = arredondar;
            return this;
        }

        public virtual FatorConversaoSaidaUtilizadoFactory SetarCalculaMetrosCubicos(bool calculaMetrosCubicos)
        {
            this.calculaMetrosCubicos = calculaMetrosCubicos;
            return this;
        }

        public virtual FatorConversaoSaidaUtilizadoFactory SetarUtilizaPrecoAlternativo(bool utilizaPrecoAlternativo)
        {
            this.utilizaPrecoAlternativo = utilizaPrecoAlternativo;
            return this;
        }

        public virtual FatorConversaoSaidaUtilizadoFactory SetarPrecoAlternativo(decimal precoAlternativo)
        {
            this.precoAlternativo = precoAlternativo;
            return this;
        }

        public virtual FatorConversaoSaidaUtilizadoFactory SetarCodigoBarras(string codigoBarras)
        {
            this.codigoBarras = codigoBarras;
            return this;
        }

        public virtual FatorConversaoSaidaUtilizadoFactory SetarQuantidadeAreaVolume(decimal quantidadeAreaVolume)
        {
            this.quantidadeAreaVolume = quantidadeAreaVolume;
            return this;
        }

        public virtual FatorConversaoSaidaUtilizadoFactory SetarComprimento(decimal comprimento)
        {
            this.comprimento = comprimento;
            return this;
        }

        public virtual FatorConversaoSaidaUtilizadoFactory SetarLargura(decimal largura)
        {
            this.largura = largura;
            return this;
        }

        public virtual FatorConversaoSaidaUtilizadoFactory SetarProfundidade(decimal profundidade)
        {
            this.profundidade = profundidade;
            return this;
        }

        /// <summary>
        /// A new object is built on each call from the current field values, so two calls without
        /// setter changes give two equal-valued instances.
        /// </summary>
        public virtual Aggregates.MovimentacoesAgg.FatorConversaoSaida Criar()
        {
            // Arguments must follow the constructor's parameter order. Several bool and decimal
            // parameters sit next to each other, so swapping two of them would still compile but
            // assign the wrong values.
            return new Aggregates.MovimentacoesAgg.FatorConversaoSaida(descricao, fatorConversaoQuantidade, multiplicacao, calculaMetrosQuadrados, arredondar, calculaMetrosCubicos, utilizaPrecoAlternativo, precoAlternativo, codigoBarras, quantidadeAreaVolume, comprimento, largura, profundidade);
        }
    }
}
