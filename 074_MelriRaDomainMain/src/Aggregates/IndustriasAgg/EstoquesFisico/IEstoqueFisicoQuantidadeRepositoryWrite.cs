/*
 * Write repository for EstoqueFisicoQuantidade. It produces quantity records for an EstoqueFisico,
 * either as a whole or for one product reference, and applies quantities that come from
 * ProdutoEmpresa changes, stock movement effectivation and production-order items. It also sets a
 * quantity directly, counts by specification and saves internal movements asynchronously.
 */
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico
{
    using System;
    using System.Threading.Tasks;
    using CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
    using CadastrosAgg.ProdutosServicos.Produtos;
    using Infrastructure.Data.Core.Interfaces;
    using MongoDB.Bson;

    public interface IEstoqueFisicoQuantidadeRepositoryWrite :
        IRepositoryBaseWrite<EstoqueFisicoQuantidade>
    {
        void GerarEstoqueFisicoQuantidadeProdutos(EstoqueFisico estoqueFisico);

        /// <summary>
        /// Unlike the overload above, this one takes a single product reference and returns the
        /// resulting EstoqueFisicoQuantidade.
        /// </summary>
        EstoqueFisicoQuantidade GerarEstoqueFisicoQuantidadeProdutos(EstoqueFisico estoqueFisico,
            ObjectId produtoReferencia);

        Task SalvarMovimentacaoInternaAsync(EstoqueFisicoMovimentacaoInterna movimentacaoInterna);

        long Count(ISpecification<EstoqueFisicoQuantidade> specification);

        /// <summary>
        /// Returns an Action instead of a result, so the caller decides when, or whether, to invoke
        /// the returned delegate.
        /// </summary>
        Action AdicionarEstoqueFisicoQuantidade(ProdutoEmpresa produtoEmpresa);

        /// <summary>
        /// verificarPodeAdicionarEstoqueInicial defaults to true when omitted.
        /// </summary>
        void AtualizarEstoqueFisicoQuantidade(ProdutoEmpresa produtoEmpresa, bool verificarPodeAdicionarEstoqueInicial = true);

        void AdicionarEstoqueMovimentacao(EfetivacaoEstoqueMovimentacao efetivacaoEstoqueMovimentacao);

        /// <summary>
        /// Receives the item only through its IItemEstoqueFisicoOrdemProducao view, with the
        /// company ObjectId passed separately.
        /// </summary>
        void AdicionarEstoqueProducao(OrdensProducao.IItemEstoqueFisicoOrdemProducao itemEstoqueOrdemProducao, ObjectId empresaReferencia);

        void SetarEstoqueQuantidade(EstoqueFisicoQuantidade estoqueFisicoQuantidade, decimal quantidade);

        void CriarEstoqueQuantidadeMovimentacao(ObjectId estoqueFisicoReferencia, ComposicaoMontagem composicaoMontagem,
            EstoqueComposicao estoqueComposicao);
    }
}
