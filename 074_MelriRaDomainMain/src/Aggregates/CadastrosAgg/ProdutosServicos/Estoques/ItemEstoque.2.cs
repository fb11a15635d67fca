/*
 * Defines the common stock item contract: quantities, reserved quantities and balance, a parent
 * reference, and factory and description helpers. Three Processar overloads feed in quantity
 * movements, reservations or child items. IItemEstoqueBase adds a Lista of nested items.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MongoDB.Bson;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public interface IItemEstoque
    {
        decimal Quantidade { get; }
        decimal QuantidadeReservada { get; }
        decimal QuantidadeSaldo { get; }
        /// <summary>
        /// Returns void, so the implementation applies the decrement to the item's own state.
        /// </summary>
        void DecrementarQuantidade(decimal quantidade);
        IEnumerable<EstoqueQuantidade> Quantidades { get; }
        IEnumerable<EstoqueQuantidadeReserva> QuantidadesReservada { get; }
        /// <summary>
        /// These three Processar overloads differ only by element type: EstoqueQuantidade,
        /// EstoqueQuantidadeReserva or IItemEstoque. The compile-time type of the sequence decides
        /// which one runs.
        /// </summary>
        void Processar(IEnumerable<EstoqueQuantidade> quantidadesEstoque);
        void Processar(IEnumerable<EstoqueQuantidadeReserva> quantidadesEstoqueReserva);
        ObjectId Id { get; }
        ObjectId EstoqueReferenciaParent { get; }
        /// <summary>
        /// Returns an IItemEstoque, so the setter can be chained; whether it returns the same
        /// instance is up to the implementation.
        /// </summary>
        IItemEstoque SetarReferenciaParent(ObjectId estoqueReferenciaParent);
        void Processar(IEnumerable<IItemEstoque> itens);
        IEnumerable<IItemEstoque> ObterItens();
        string ObterInformacoesAdicionaisProduto();
        /// <summary>
        /// Generic factory: the type parameter T is inferred from the argument, and the result is
        /// always typed as IItemEstoque.
        /// </summary>
        IItemEstoque Criar<T>(T value);
        string ToDescricao();
    }

    /// <summary>
    /// A stock item that also exposes a Lista of IItemEstoque, so items can nest inside other
    /// items.
    /// </summary>
    public interface IItemEstoqueBase : IItemEstoque
    {
        IEnumerable<IItemEstoque> Lista { get; }
    }
}
