/*
 * Declares the write side of stock persistence. Some members return void and run synchronously.
 * Others return Task, and callers must await them before relying on the insert, movement or
 * reservation being done. Several Atualizar members take a set of stock ObjectIds plus one value
 * and apply that value to every referenced stock. Others take a whole Estoque or IEstoqueBase. The
 * Add and Update overloads differ only by argument type, so the static type of the argument picks
 * which one runs.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Events.IndustriasEv;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Filters;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public interface IEstoqueRepositoryWrite
    {
        void UpdateInformacoes(Estoque estoque);
        void UpdateInformacoesEstoqueRelacaoProdutoFornecedor(Estoque estoque, IReadOnlyCollection<string> informacoesPesquisa);
        void UpdateEstrutura(IEstoqueBase estoqueBase);
        /// <summary>
        /// Takes a whole sequence of movement records in one call, and the returned Task stands for
        /// the whole batch.
        /// </summary>
        Task Add(IEnumerable<EstoqueQuantidadeMovimentacao> estoqueQuantidadeMovimentacoes);
        Task MovimentarEstoque(IEnumerable<EstoqueQuantidade> estoquesQuantidade);
        Task SalvarQuantidadeReservada(IEnumerable<EstoqueQuantidadeReserva> estoqueQuantidadeReservas);
        Task Update(EstoqueComposicao estoqueComposicao);
        /// <summary>
        /// Returns a System.Action delegate instead of finishing the work in the call; what that
        /// delegate does when a caller invokes it is left to the implementation.
        /// </summary>
        System.Action AddWithDeleteAction(Estoque entity);
        void Update(Estoque estoque);
        void UpdateEstoqueGrade(Estoque estoque);
        Task Add(EstoqueQuantidadeCombustivel estoqueQuantidadeCombustivelSaida);
        void Reset(Estoque estoque);
        Task Add(EstoqueQuantidadeEmProducao estoqueQuantidadeEmProducao);
        /// <summary>
        /// Takes a domain event object directly instead of an entity, so the caller passes the
        /// event unchanged.
        /// </summary>
        void AtualizarEstoqueProdutoProduzido(TerminouOrdemProducaoEvent domainEvent);
        /// <summary>
        /// The same flag value is applied to every ObjectId in the sequence, and an empty sequence
        /// gives the update nothing to target.
        /// </summary>
        void AtualizarPermiteVendaFracionada(IEnumerable<ObjectId> estoquesReferencia, bool permiteVendaFracionada);
        void AtualizarQuantidadeMinimaEstoque(IEnumerable<ObjectId> estoquesReferencia, decimal quantidadeMinima);
        void AtualizarQuantidadeMaximaEstoque(IEnumerable<ObjectId> estoquesReferencia, decimal quantidadeMaxima);
        void AtualizarLinhasColunas(IEstoqueBase estoqueBase);
        Task AdicionarQuantidadeVasilhame(EstoqueQuantidadeAjusteVasilhame quantidade);
        /// <summary>
        /// Takes no arguments and returns an int inside the Task; this is the only member here that
        /// returns a value asynchronously.
        /// </summary>
        Task<int> RecalcularDatasUltimaMovimentacao();
    }
}
