/*
 * Collects receivable and payable totals for one TipoSegmentacao. Criar wraps the segmentation,
 * and each Com method runs its two delegates at once, sums the returned parcels into the read-only
 * properties and returns the same instance so calls can chain. A method that is never called
 * leaves its totals at zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposSegmentacao
{
    public class TipoSegmentacaoOutrasInformacoes
    {
        /// <summary>
        /// Set only through the private constructor; the public parameterless constructor leaves it
        /// null.
        /// </summary>
        private readonly TipoSegmentacao _tipoSegmentacao;
        public virtual TipoSegmentacao TipoSegmentacao { get => _tipoSegmentacao; }

        public static TipoSegmentacaoOutrasInformacoes Criar(TipoSegmentacao tipoSegmentacao)
        {
            return new TipoSegmentacaoOutrasInformacoes(tipoSegmentacao);
        }

        public virtual TipoSegmentacaoOutrasInformacoes ComFinanceiroRecebimentos(Func<IEnumerable<ParcelaRecebimento>> pendentes, Func<IEnumerable<ParcelaRecebimento>> quitados)
        {
            // The pending delegate runs once and becomes a list so that all three sums below reuse
            // the same results. For example, with pending parcels (Valor 100, ValorTotal 110,
            // overdue) and (Valor 50, ValorTotal 50, not overdue): ValorReceberCorrigido is 160,
            // ValorReceber is 150 and ValorAtrasado is 110.
            ValorRecebido = HelperIEnumerable.ToListEmptyWhenNull(quitados()).Sum(x => x.ValorQuitacao);
            var lista = HelperIEnumerable.ToListEmptyWhenNull(pendentes());
            ValorReceberCorrigido = lista.Sum(x => x.ValorTotal);
            ValorReceber = lista.Sum(x => x.Valor);
            ValorAtrasado = lista.Where(x => x.Atrasada).Sum(x => x.ValorTotal);

            return this;
        }

        public virtual TipoSegmentacaoOutrasInformacoes ComFinanceiroPagamentos(Func<IEnumerable<ParcelaPagamento>> pendentes, Func<IEnumerable<ParcelaPagamento>> quitados)
        {
            ValorPago = HelperIEnumerable.ToListEmptyWhenNull(quitados()).Sum(x => x.ValorQuitacao);
            var lista = HelperIEnumerable.ToListEmptyWhenNull(pendentes());
            // Unlike receivables, no sum of Valor is kept here, so ValorPagar already holds the
            // ValorTotal amount.
            ValorPagar = lista.Sum(x => x.ValorTotal);
            ValorPagarAtrasado = lista.Where(x => x.Atrasada).Sum(x => x.ValorTotal);

            return this;
        }


        public virtual decimal ValorRecebido { get; private set; }
        public virtual decimal ValorReceberCorrigido { get; private set; }
        public virtual decimal ValorReceber { get; private set; }
        public virtual decimal ValorAtrasado { get; private set; }
        public virtual decimal ValorPago { get; private set; }
        public virtual decimal ValorPagar { get; private set; }
        public virtual decimal ValorPagarAtrasado { get; private set; }


        public TipoSegmentacaoOutrasInformacoes()
        {
        }

        private TipoSegmentacaoOutrasInformacoes(TipoSegmentacao tipoSegmentacao)
        {
            _tipoSegmentacao = tipoSegmentacao;
        }
    }
}
