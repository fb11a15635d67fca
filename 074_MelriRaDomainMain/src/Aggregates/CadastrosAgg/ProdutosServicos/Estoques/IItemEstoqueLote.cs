/*
 * Describes a batch-tracked stock item with a number, manufacture and expiry dates, a blocked flag
 * with its history, and compare, update and billing-validation operations on top of IItemEstoque.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public interface IItemEstoqueLote : IItemEstoque
    {
        string Numero { get; }
        DateTime DataFabricacao { get; }
        DateTime DataValidade { get; }
        /// <summary>
        /// Compares this batch with another IItemEstoqueLote and returns a bool, which callers can
        /// check before calling Atualizar.
        /// </summary>
        bool VerificarAlteracoes(IItemEstoqueLote itemBase);
        void Atualizar(IItemEstoqueLote item);
        /// <summary>
        /// Has the same shape as the grid item's validation. Its void return means failure is
        /// signalled by throwing or by a side effect.
        /// </summary>
        void ValidarQuantidadeFaturar(decimal quantidadeSolicitada, bool podeVenderComSaldoNegativoMasQuantidadeSuficiente, bool validarSaldo);
        bool Bloqueado { get; }
        /// <summary>
        /// Exposed as IEnumerable, so callers can read the HistoricoLote entries but cannot add to
        /// them through this interface.
        /// </summary>
        IEnumerable<HistoricoLote> MotivosBloqueioDesbloqueio { get; }
    }
}
