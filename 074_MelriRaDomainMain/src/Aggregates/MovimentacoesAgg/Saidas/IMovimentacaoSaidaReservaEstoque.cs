/*
 * Outgoing movement that reserves stock: it extends IMovimentacaoSaida and ITipoMovimento with an
 * ObjectId and with methods that raise or lower reserved quantities, returning the
 * EstoqueQuantidadeReserva entries involved.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public interface IMovimentacaoSaidaReservaEstoque : IMovimentacaoSaida, ITipoMovimento
    {
        ObjectId Id { get; }
        /// <summary>
        /// Both methods return sequences, so one movement can affect several reservation records.
        /// </summary>
        IEnumerable<EstoqueQuantidadeReserva> IncrementarQuantidadesReservadas();
        IEnumerable<EstoqueQuantidadeReserva> DecrementarQuantidadesReservadas();
    }
}
