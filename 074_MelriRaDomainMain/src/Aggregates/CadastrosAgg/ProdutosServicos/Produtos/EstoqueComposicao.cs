using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    /// <summary>
    /// Entidade que representa o estoque de uma composição
    /// </summary>
    public class EstoqueComposicao
    {
        #region <Construtores>

        /// <summary>
        /// Inicializa um novo estoque de composição vazio
        /// </summary>
        public EstoqueComposicao()
        {
        }

        /// <summary>
        /// Inicializa um novo estoque de uma composição
        /// </summary>
        /// <param name="composicaoMontagem">Composição da empresa</param>
        /// <param name="quantidade">Quantidade inicial do estoque</param>
        public EstoqueComposicao(
            ComposicaoMontagem composicaoMontagem,
            decimal quantidade
        )
        {
            this._composicaoMontagem = composicaoMontagem;
            // The starting stock takes the Id of the company composite's stock, with the quantity
            // supplied here.
            _estoque = CriarEstoque(_composicaoMontagem.ComposicaoEmpresa.Estoque, quantidade);
        }

        /// <summary>
        /// Inicializa um novo estoque de serviço
        /// </summary>
        /// <param name="composicaoMontagem">Composição da empresa</param>
        /// <param name="estoque">Estoque</param>
        public EstoqueComposicao(
            ComposicaoMontagem composicaoMontagem,
            Estoque estoque
        )
        {
            this._estoque = estoque;
            this._composicaoMontagem = composicaoMontagem;
        }

        #endregion

        #region <Propriedades>

        /// <summary>
        /// Propriedade da coleção de quantidades do EstoqueComposicao
        /// </summary>
        public virtual IEnumerable<EstoqueQuantidadeComposicao> Quantidades { get; private set; }

        /// <summary>
        /// Propriedade da coleção de quantidades dos componentes do EstoqueComposicao
        /// </summary>
        public virtual IEnumerable<EstoqueQuantidadeComposicao> QuantidadesComponentes { get; private set; }

        /// <summary>
        /// Propriedade da entidade do Estoque que faz parte de um ProdutoEmpresa
        /// <para>ProdutoEmpresa ->> para ->> Estoque</para>
        /// </summary>
        public virtual Estoque Estoque { get { return this._estoque; } }

        #endregion

        #region <Métodos>
        /// <summary>
        /// Monta a quantidade de produtos de seu/sua composição/serviço
        /// </summary>
        public virtual void Montar()
        {
            var quantidadesDoProduto = ((Estoque)Estoque).Quantidades.Select(x => new EstoqueQuantidadeComposicao(x));

            // Each component's quantity is its quantity per unit times the composite quantity. For
            // example, 2 per unit for 5 composites gives 10. The query is lazy and runs again each
            // time it is enumerated.
            var quantidadesComposicao =
                this._composicaoMontagem
                .ComponentesEmpresa
                .SelectMany(componente =>
                        EstoqueTerceiroQuantidades(
                                componente.ProdutoEmpresa.Estoque,
                                componente.Quantidade * Estoque.Quantidade
                            )
                    );

            // Union drops entries that compare equal, using the Equals and GetHashCode of
            // EstoqueQuantidadeComposicao. Component quantities come first in the result.
            Quantidades = quantidadesComposicao.Union(quantidadesDoProduto);

            // This holds the same lazy query as the component part of Quantidades, without the
            // composite's own quantities.
            QuantidadesComponentes = quantidadesComposicao;
        }

        /// <summary>
        /// Gera quantidades futuras (no estoque de composição) referente a quantidade hoje (estoque do componente)
        /// </summary>
        /// <param name="estoque">Estoque de componente</param>
        /// <param name="quantidade">quantidade para gerar quantidade futura de composição</param>
        /// <returns>Quantidades do estoque passado por parametro convertida para quantidade do estoque da composição</returns>
        private IEnumerable<EstoqueQuantidadeComposicao> EstoqueTerceiroQuantidades(Estoque estoque, decimal quantidade)
        {
            // ToList fixes the generated quantities once, so repeated enumeration of the outer
            // query builds the same component values. In assembly, component quantities pass
            // through Desmontar because they are consumed. Here the composite's own quantities are
            // kept as they are.
            return CriarEstoque(estoque, quantidade).Quantidades.Select(x => new EstoqueQuantidadeComposicao(x).Desmontar()).ToList();
        }

        /// <summary>
        /// Desmonta uma quantidade de produto de seu/sua composição/serviço
        /// </summary>
        public virtual void Desmontar()
        {
            // The availability check runs before any quantity is built, so a failed check leaves
            // Quantidades and QuantidadesComponentes unchanged.
            if (Estoque.Is<EstoqueLote>())
            {
                // Only the first lot item of the requested stock is checked against the available
                // stock.
                var lote = ((EstoqueLote)Estoque).Itens.FirstOrDefault() as IItemEstoqueLote;

                // The available lot is found by matching the same Id in the company composite's
                // lot stock.
                var loteRetrabalho =
                    (this._composicaoMontagem
                    .ComposicaoEmpresa
                    .Estoque as EstoqueLote)
                    .Itens
                    .FirstOrDefault(x => x.Id.Equals(lote.Id));

                // This fails only when the request is greater than what is available, so
                // disassembling exactly the available quantity is allowed.
                AssertionConcern.AssertArgumentFalse(
                    lote.Quantidade > loteRetrabalho.Quantidade,
                    $"A quantidade informada '{lote.Quantidade}' é superior a "+
                    $"quantidade disponível '{loteRetrabalho.Quantidade}' no lote '{lote.Numero}' para desmontar!"
                );
            }
            else
            {
                // Without lots, the whole requested quantity is compared with the company
                // composite's total quantity.
                AssertionConcern.AssertArgumentFalse(((Estoque)Estoque).Quantidade > this._composicaoMontagem.ComposicaoEmpresa.Estoque.Quantidade, "A quantidade informada é superior a quantidade disponível para desmontar!");
            }

            // The composite's own quantities pass through Desmontar because the composite is
            // removed from stock.
            var quantidadesDoProduto = ((Estoque)Estoque).Quantidades.Select(x => new EstoqueQuantidadeComposicao(x).Desmontar());

            var quantidadesComposicao =
                this._composicaoMontagem
                .ComponentesEmpresa
                .SelectMany(componente =>
                    EstoqueTerceiroQuantidadesDesmontagem(
                        componente.ProdutoEmpresa.Estoque,
                        componente.Quantidade * Estoque.Quantidade
                    )
                );

            Quantidades = quantidadesComposicao.Union(quantidadesDoProduto);

            QuantidadesComponentes = quantidadesComposicao;
        }

        /// <summary>
        /// Gera as quantidades do estoque do componente devolvidas na desmontagem da composição
        /// </summary>
        /// <param name="estoque">Estoque de componente</param>
        /// <param name="quantidade">quantidade do componente devolvida</param>
        /// <returns>Quantidades do estoque passado por parametro convertida para quantidade do estoque da composição</returns>
        private IEnumerable<EstoqueQuantidadeComposicao> EstoqueTerceiroQuantidadesDesmontagem(Estoque estoque, decimal quantidade)
        {
            // This mirrors EstoqueTerceiroQuantidades. In disassembly the component quantities are
            // kept as they are, because they are returned to stock, and the composite's own
            // quantities pass through Desmontar instead.
            return CriarEstoque(estoque, quantidade).Quantidades.Select(x => new EstoqueQuantidadeComposicao(x)).ToList();
        }

        /// <summary>
        /// Cria um estoque com o mesmo identificador do estoque informado e a quantidade informada
        /// </summary>
        /// <param name="estoque">Estoque de origem</param>
        /// <param name="quantidade">Quantidade do novo estoque</param>
        /// <returns>Estoque criado</returns>
        private Estoque CriarEstoque(Estoque estoque, decimal quantidade)
        {
            // The new stock keeps the source Id, so the generated quantities refer to the same
            // stock record but carry the given quantity.
            return (Estoque)EstoqueFactory.Init().SetarQuantidade(quantidade).SetarId(estoque.Id).Criar();
        }

        /// <summary>
        /// Obtém os dados do estoque antes de qualquer alteração
        /// </summary>
        /// <param name="estoque">Estoque</param>
        /// <returns>Estoque do EstoquLote sem nenhuma alteração</returns>
        public virtual Estoque ObterEstoqueLoteAtualizado(Estoque estoque)
        {
            // This returns null whenever this instance's stock is not lot-tracked. The type of the
            // argument is not what is checked.
            if(((Estoque)Estoque).IsNot<EstoqueLote>()) return null;

            // Only the Id, fractional-sale flag, and maximum and minimum quantities are copied.
            // The type is always ProdutoAcabado and no quantity is set.
            return (Estoque)EstoqueFactory.Init().SetarId(estoque.Id).SetarTipo(Infrastructure.Crosscutting.Enum.TipoEstoque.ProdutoAcabado)
                        .SetarPermiteVendaFracionada(estoque.PermiteVendaFracionada)
                        .SetarQuantidadeMaxima(estoque.QuantidadeMaxima)
                        .SetarQuantidadeMinima(estoque.QuantidadeMinima).Criar();
        }
        #endregion

        #region <Atributos>
        private readonly ComposicaoMontagem _composicaoMontagem;
        private readonly Estoque _estoque;
        #endregion
    }
}
