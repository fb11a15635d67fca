/*
 * Models assembling a company's composed product from its component products. The constructor
 * pairs each given company product with the matching component of the composition and keeps that
 * component's Quantidade. Availability and value members aggregate over those pairs. The sellable
 * quantity also adds the composition's own stock, counted as zero when negative.
 * ObterEstoqueComposicao builds stock objects from this instance, and ValidarQuantidadeVendida
 * checks a requested quantity against availability and returns the part not covered by stock on
 * hand.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    #region Using

    using System.Collections.Generic;
    using System.Linq;

    using AppValidation = Infrastructure.Crosscutting.Validation;

    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

    using MoreLinq;
    #endregion

    /// <summary>
    ///     Classe usada para o controle da composição de montagem
    /// </summary>
    public class ComposicaoMontagem
    {
        #region Propriedades

        private readonly IEnumerable<ComponenteEmpresa> _componentesEmpresa;
        private readonly ComposicaoEmpresa _composicaoEmpresa;

        #endregion

        #region Construtor
        public ComposicaoMontagem(ComposicaoEmpresa composicaoEmpresa, IEnumerable<ProdutoEmpresa> componentesEmpresa)
        {
            _composicaoEmpresa = composicaoEmpresa;
            // This reads through the ComposicaoEmpresa property, so the field must be assigned on
            // the line above first.
            var composicao = ComposicaoEmpresa.ProdutoServico as Composicao; 
            var listaTemporariaComponenteEmpresa = new List<ComponenteEmpresa>();
            foreach (var produtoEmpresa in    componentesEmpresa)
            {
                // A company product is matched to a component when ProdutoReferencia equals the
                // product's Id; the matched component's Quantidade is passed to ComponenteEmpresa
                // together with the company product.
                var componente = composicao.Componentes.FirstOrDefault(x => x.ProdutoReferencia.Equals(produtoEmpresa.ProdutoServico.Id));

                // The Normal-stock check runs for each company product before its pair is added to
                // the list.
                AppValidation.AssertionConcern.AssertArgumentTrue(produtoEmpresa.Estoque.IsNormal,
                    $"{produtoEmpresa.ProdutoServico.Descricao} com estoque diferente de 'Normal'. Somente produtos com estoque tipo 'Normal' podem ser utilizados na composição");

                listaTemporariaComponenteEmpresa.Add(new ComponenteEmpresa(componente.Quantidade, produtoEmpresa));
            }
            _componentesEmpresa = listaTemporariaComponenteEmpresa;
        }

        /// <summary>
        /// This constructor leaves both fields null, and the computed members below read them.
        /// </summary>
        public ComposicaoMontagem()
        {
        }


        /// <summary>
        /// The assemblable quantity is the minimum over all components, so the scarcest one limits
        /// it: components allowing 4 and 10 give 4. Enumerable.Min throws on an empty sequence.
        /// </summary>
        public virtual IEnumerable<ComponenteEmpresa> ComponentesEmpresa => _componentesEmpresa;
        /// <summary>
        ///     Retorna a quantidade disponível para montar a composição tendo como base os estoques reservados.
        /// </summary>
        public virtual decimal QuantidadeDisponivelParaMontar => ComponentesEmpresa.Min(x => x.QuantidadeDisponivelParaMontar);

        /// <summary>
        ///     Retorna a soma do custo de todos os componentes
        /// </summary>
        public virtual decimal ValorCustoComponentes => ComponentesEmpresa.Sum(x => x.ValorCustoComponente);
        
        /// <summary>
        ///    Retorna a soma dos preços de todos os componentes
        /// </summary>
        public virtual decimal ValorVendaComponentes => ComponentesEmpresa.Sum(x => x.ValorVendaComponente);


        public virtual ComposicaoEmpresa ComposicaoEmpresa => _composicaoEmpresa;


        /// <summary>
        ///  Retorna a quantidade disponível para vender levando em consideração o estoque
        /// </summary>
        public virtual decimal QuantidadeDisponivelParaVender => QuantidadeDisponivelParaMontar + EstoqueAtual;

        /// <summary>
        ///     Retorna o saldo atual
        /// </summary>
        private decimal EstoqueAtual
        {
            get
            {
                // Negative stock counts as zero: a quantity of -3 gives 0, and 5 gives 5. So with
                // 4 assemblable, QuantidadeDisponivelParaVender is 4 + 0 or 4 + 5.
                return ComposicaoEmpresa.Estoque.Quantidade < decimal.Zero ? decimal.Zero : ComposicaoEmpresa.Estoque.Quantidade;
            }
        }
        #endregion

        #region Métodos

        /// <summary>
        ///     Retorna o estoque da composição com informações pesistidas sobre os estoques dos componentes
        /// </summary>
        public virtual EstoqueComposicao ObterEstoqueComposicao(Estoque estoque)
        {
            return new EstoqueComposicao(this, estoque);
        }


        public virtual EstoqueComposicao ObterEstoqueComposicao(IItemSaidaProduto itemDocumentoFiscalProduto)
        {

            // An assembly stock is built only for a positive quantity to assemble; for zero or
            // less the method returns null.
            if (itemDocumentoFiscalProduto.EstoqueMovimentacao.QuantidadeParaMontarComposicao > decimal.Zero)
            {
                var estoqueComposicaoMontagem = new EstoqueComposicao(this, itemDocumentoFiscalProduto.EstoqueMovimentacao.QuantidadeParaMontarComposicao);
                // Montar runs before the object is returned, so callers receive an already
                // assembled stock.
                estoqueComposicaoMontagem.Montar();
                return estoqueComposicaoMontagem;
            }

            return null;
        }



        public virtual decimal ValidarQuantidadeVendida(decimal quantidadeVendida, decimal quantidadeInformada,
            bool permitirEstoqueNegativo)
        {
            // Example: 4 assemblable and stock 5 give 9 sellable; with 2 already sold, 7 remain.
            // An input of 8 then throws unless negative stock is allowed.
            var quantidadeDisponivel = QuantidadeDisponivelParaVender - quantidadeVendida;

            // se estoque ficar negativo
            if (quantidadeInformada > quantidadeDisponivel)
            {
                //Se tiver configurado para nao permitir estoque negativo, levanta excessao
                if (permitirEstoqueNegativo == false)
                {
                    throw new System.Exception("A quantidade informada é superior a quantidade disponível para montar!");
                }
            }

            if (quantidadeInformada == decimal.Zero)
            {
                return decimal.Zero;
            }

            // When earlier sales have already used up the stock (stock 5, sold 6), the whole input
            // is returned, for example 3.
            if (EstoqueAtual <= quantidadeVendida)
            {
                return quantidadeInformada;
            }

            // With stock 5, sold 2 and input 7, this returns 7 - 5 = 2. With input 3, the stock
            // covers it and the method returns 0.
            if (EstoqueAtual < quantidadeInformada)
            {
                return quantidadeInformada - EstoqueAtual;
            }

            return decimal.Zero;
        }


        #endregion
    }
}
