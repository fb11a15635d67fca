/*
 * Builds a per-person summary that combines product stock history with receivable and payable
 * totals. An instance comes from Criar and is then filled by fluent methods that each set their
 * own properties and return the same object, so they can be chained in any order. Properties a
 * method never filled keep their defaults (null or zero). The credit-limit figures are computed on
 * each read from the person's client data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacionamentoCliente
{
    public class RelacionamentoCliente
    {
        #region + Propriedades

        public virtual Pessoa Pessoa { get; }
        public virtual IEnumerable<HistoricoEstoqueAcumuladoProduto> HistoricoAcumuladoProduto { get; private set; }
        public virtual decimal ValorRecebido { get; private set; }
        public virtual decimal ValorReceberCorrigido { get; private set; }
        public virtual decimal ValorReceber { get; private set; }
        public virtual decimal ValorAtrasado { get; private set; }
        /// <summary>
        /// Reads through Pessoa, so Pessoa must be set; the parameterless constructor leaves it
        /// null.
        /// </summary>
        public virtual decimal LimiteCredito => (Pessoa.Cliente != null) ? Pessoa.Cliente.LimiteCredito : decimal.Zero;
        /// <summary>
        /// Uses the uncorrected ValorReceber, e.g. limit 1000 and 300 open gives 700. It goes
        /// negative when open amounts exceed the limit, and is zero when there is no client or the
        /// limit is not positive.
        /// </summary>
        public virtual decimal SaldoLimiteCredito => (Pessoa.Cliente != null && Pessoa.Cliente.LimiteCredito > decimal.Zero) ? Pessoa.Cliente.LimiteCredito - ValorReceber : decimal.Zero;
        public virtual decimal ValorPago { get; private set; }
        public virtual decimal ValorPagar { get; private set; }
        public virtual decimal ValorPagarAtrasado { get; private set; }

        #endregion

        #region + Construtores

        public RelacionamentoCliente()
        {
        }

        private RelacionamentoCliente(Pessoa pessoa)
        {
            Pessoa = pessoa;
        }

        #endregion

        #region + Metodos

        /// <summary>
        /// Criar is the only path that sets Pessoa, because the property has no setter.
        /// </summary>
        public static RelacionamentoCliente Criar(Pessoa pessoa)
        {
            return new RelacionamentoCliente(pessoa);
        }

        #region *** ComInformacoesReferenteProdutosServicos ***

        public virtual RelacionamentoCliente ComHistoricoAcumuladoProduto(IEnumerable<HistoricoEstoqueAcumuladoProduto> historicosEstoqueAcumuladoProduto)
        {
            // Where is lazy, so the zero-quantity filter runs again on every enumeration of the
            // source; negative quantities are kept.
            this.HistoricoAcumuladoProduto = historicosEstoqueAcumuladoProduto.Where(a => a.Quantidade != decimal.Zero);
            return this;
        }

        #endregion

        #region *** ComInformacaoFinanceiras ***

        public virtual RelacionamentoCliente ComFinanceiroRecebimentos(
            Func<IEnumerable<ParcelaRecebimento>> pendentes, Func<IEnumerable<ParcelaRecebimento>> quitados)
        {
            ValorRecebido = quitados().ToListEmptyWhenNull().Select(x => x.ValorQuitacao).Sum();
            // The list lets the three sums below enumerate the open parcels once instead of
            // calling the delegate again.
            var Abertos = pendentes().ToListEmptyWhenNull();
            ValorReceberCorrigido = Abertos.Select(x => x.ValorTotal).Sum();
            ValorReceber = Abertos.Select(x => x.Valor).Sum();
            // Overdue parcels are summed at ValorTotal, so this amount is part of
            // ValorReceberCorrigido.
            ValorAtrasado = Abertos.Where(x => x.Atrasada).Select(x => x.ValorTotal).Sum();
            return this;
        }

        public virtual RelacionamentoCliente ComFinanceiroPagamentos(
            Func<IEnumerable<ParcelaPagamento>> pendentes, Func<IEnumerable<ParcelaPagamento>> quitados)
        {
            ValorPago = quitados().ToListEmptyWhenNull().Select(x => x.ValorQuitacao).Sum();
            // Same as the receivables side but with no uncorrected total; ValorPagar uses
            // ValorTotal.
            var Abertos = pendentes().ToListEmptyWhenNull();
            ValorPagar = Abertos.Select(x => x.ValorTotal).Sum();
            ValorPagarAtrasado = Abertos.Where(x => x.Atrasada).Select(x => x.ValorTotal).Sum();
            return this;
        }

        #endregion

        #endregion
    }
}
