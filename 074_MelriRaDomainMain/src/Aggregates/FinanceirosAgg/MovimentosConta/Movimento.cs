/*
 * Holds one account movement: a dated entry with its CreditoDebito, PlanoConta, CentroCusto,
 * Pessoa and flags for manual entry, reversal and reconciliation. The full constructor sets all
 * values at once, and the empty one leaves them at defaults.
 */
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
    /// <summary>
    /// Every property has a protected setter, so after construction only this class or a subclass
    /// can change it. Virtual members let subclasses override them.
    /// </summary>
    public class Movimento
    {
        public virtual ObjectId Id { get; protected set; }

        public virtual DateTime Data { get; protected set; }

        public virtual string Historico { get; protected set; }

        public virtual string Descricao { get; protected set; }

        public virtual CreditoDebito CreditoDebito { get; protected set; }

        public virtual string NomeEmpresa { get; protected set; }

        public virtual string DescricaoConta { get; protected set; }

        public virtual PlanoConta PlanoConta { get; protected set; }

        public virtual CentroCusto CentroCusto { get; protected set; }

        public virtual bool IsLancamentoManual { get; protected set; }

        public virtual Pessoa Pessoa { get; protected set; }

        public virtual string Especie { get; protected set; }

        public virtual string Documento { get; protected set; }
        
        public virtual bool IsEstorno { get; protected set; }

        public virtual string ReferenciaLancamentoOrigem { get; protected set; }

        public virtual bool Conciliado { get; protected set; }

        public virtual IEnumerable<string> HistoricosToText { get; protected set; }

        /// <summary>
        /// Each argument goes to its matching property with no validation, so null strings or
        /// references are stored as given.
        /// </summary>
        public Movimento(ObjectId id, DateTime data, string historico, string descricao, CreditoDebito creditoDebito, string nomeEmpresa,
            string descricaoConta, PlanoConta planoConta, CentroCusto centroCusto, bool isLancamentoManual, Pessoa pessoa, string especie,
            string documento, bool isEstorno, string referenciaLancamentoOrigem, bool conciliado, IEnumerable<string> historicosToText)
        {
            Id = id;
            Data = data;
            Historico = historico;
            Descricao = descricao;
            CreditoDebito = creditoDebito;
            NomeEmpresa = nomeEmpresa;
            DescricaoConta = descricaoConta;
            PlanoConta = planoConta;
            CentroCusto = centroCusto;
            IsLancamentoManual = isLancamentoManual;
            Pessoa = pessoa;
            Especie = especie;
            Documento = documento;
            IsEstorno = isEstorno;
            ReferenciaLancamentoOrigem = referenciaLancamentoOrigem;
            Conciliado = conciliado;

            // HistoricosToText is the one value that is not assigned directly, and it depends on
            // the helper's result here.
            var auxHistoricosToText = historicosToText.ToListEmptyWhenNull();
            // With at least one item, a new List is built, so later changes to the helper's list
            // do not reach this object. With no items, HistoricosToText keeps its default null,
            // not an empty list.
            if (auxHistoricosToText.Any())
                HistoricosToText = new List<string>(auxHistoricosToText);
        }

        /// <summary>
        /// Leaves every property at its default: null references, false flags, default(ObjectId)
        /// and DateTime.MinValue.
        /// </summary>
        public Movimento()
        {
        }
    }
}
