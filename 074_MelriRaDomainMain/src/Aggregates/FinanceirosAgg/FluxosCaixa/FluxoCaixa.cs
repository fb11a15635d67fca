/*
 * Builds a cash-flow projection for a date range. A fluent chain collects dated receivable and
 * payable values into two separate lists, regular and pending, and records overdue totals and
 * post-dated cheque totals. Build then groups each list by date and chains the balances forward
 * from Saldo. ComSaldo and every item method must run before Build, because Build reads Saldo and
 * both lists at the moment it is called. The item methods only append, so calling Build again
 * recomputes from the accumulated lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FluxosCaixa
{
    /// <summary>
    /// Aggregate with a private constructor, so instances come only from Criar and are filled
    /// through the chained Com methods.
    /// </summary>
    public class FluxoCaixa
    {
        /// <summary>
        /// Stays null until Build runs. After that it holds one entry per distinct date of the
        /// pending values, ordered by date.
        /// </summary>
        public virtual IEnumerable<FluxoCaixaItem> ItensPendentes { get; private set; }
        /// <summary>
        /// Receives values from ComItensPendentes and the cheques not linked to installments from
        /// both cheque methods. Build is the only step that turns these into ItensPendentes.
        /// </summary>
        private readonly List<FluxoCaixaItemValor> _itensPendentesValor;
        public virtual IEnumerable<FluxoCaixaItem> Itens { get; private set; }
        private readonly List<FluxoCaixaItemValor> _itensValor;
        public virtual DateTime DataInicial { get; private set; }
        public virtual DateTime DataFinal { get; private set; }
        /// <summary>
        /// Is the day before DataInicial. After ComDataInicial it is midnight, since that method
        /// strips the time.
        /// </summary>
        public virtual DateTime DataSaldoAnterior => DataInicial.AddDays(-1);
        public virtual decimal Saldo { get; private set; }
        public virtual decimal ValorAtrasoReceber { get; private set; }
        public virtual decimal ValorAtrasoReceberCorrigido { get; private set; }
        public virtual decimal ValorAtrasoPagar { get; private set; }
        public virtual decimal ValorAtrasoPagarCorrigido { get; private set; }
        public virtual decimal ValorChequeEmitidoPreDatado { get; private set; }
        public virtual decimal ValorChequeRecebidoPreDatado { get; private set; }
        public virtual bool Consolidado { get; private set; }
        public virtual string EmpresaReferencia { get; private set; }
        public virtual ObjectId ContaReferencia { get; private set; }
        /// <summary>
        /// ObjectId.TryParse leaves the default ObjectId on failure. An unparsable id passed to
        /// ComConta therefore leaves no account reference here.
        /// </summary>
        public virtual bool PossuiConta => !ContaReferencia.IsDefaultOrEmpty();
        #region FluxoCaixa

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FluxoCaixa()
        {
            // Both value lists are created here and never replaced, so the Com methods can append
            // without null checks.
            _itensPendentesValor = new List<FluxoCaixaItemValor>();
            _itensValor = new List<FluxoCaixaItemValor>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FluxoCaixa Criar()
        {
            return new FluxoCaixa();
        }

        #endregion

        #region ComDataInicial

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FluxoCaixa ComDataInicial(DateTime dataInicial)
        {
            // Keeping only the date makes the range start at midnight, whatever time the caller
            // passed.
            DataInicial = dataInicial.Date;
            return this;
        }

        #endregion

        #region ComDataFinal

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FluxoCaixa ComDataFinal(DateTime dataFinal)
        {
            DataFinal = dataFinal.ToFinalDia();
            return this;
        }

        #endregion

        #region ComSaldo

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FluxoCaixa ComSaldo(decimal saldo)
        {
            Saldo = saldo;
            return this;
        }

        #endregion

        #region ComItens

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FluxoCaixa ComItens(IEnumerable<FluxoCaixaItemValor> itens)
        {
            // A null input becomes an empty list, and an empty list returns early. Repeated calls
            // keep adding, and duplicate values are kept.
            var itensSeguros = itens.ToListEmptyWhenNull();
            if (!itensSeguros.Any())
            {
                return this;
            }

            _itensValor.AddRange(itensSeguros);
            return this;
        }

        #endregion

        #region ComItensPendentes

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FluxoCaixa ComItensPendentes(IEnumerable<FluxoCaixaItemValor> itensPendentes)
        {
            var itensSeguros = itensPendentes.ToListEmptyWhenNull();
            if (!itensSeguros.Any())
            {
                return this;
            }

            _itensPendentesValor.AddRange(itensSeguros);
            return this;
        }

        #endregion

        #region ComItensConsolidados

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FluxoCaixa ComItensConsolidados(bool consolidado)
        {
            Consolidado = consolidado;
            return this;
        }

        #endregion

        #region ComEmpresa

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FluxoCaixa ComEmpresa(string idEmpresa)
        {
            EmpresaReferencia = idEmpresa;
            return this;
        }

        #endregion

        #region ComConta

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FluxoCaixa ComConta(string idConta)
        {
            // The result of TryParse is ignored. On failure idContaConverted is the default
            // ObjectId, and it is stored anyway.
            ObjectId.TryParse(idConta, out var idContaConverted);
            ContaReferencia = idContaConverted;
            return this;
        }

        #endregion

        #region ComValorAtrasoPagar

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FluxoCaixa ComValorAtrasoPagar(decimal valorAtrasoPagar)
        {
            ValorAtrasoPagar = valorAtrasoPagar;
            return this;
        }

        #endregion

        #region ComValorAtrasoPagarCorrigido

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FluxoCaixa ComValorAtrasoPagarCorrigido(decimal valorAtrasoPagarCorrigido)
        {
            ValorAtrasoPagarCorrigido = valorAtrasoPagarCorrigido;
            return this;
        }

        #endregion

        #region ComValorAtrasoReceber

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FluxoCaixa ComValorAtrasoReceber(decimal valorAtrasoReceber)
        {
            ValorAtrasoReceber = valorAtrasoReceber;
            return this;
        }

        #endregion

        #region ComValorAtrasoReceberCorrigido

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FluxoCaixa ComValorAtrasoReceberCorrigido(decimal valorAtrasoReceberCorrigido)
        {
            ValorAtrasoReceberCorrigido = valorAtrasoReceberCorrigido;
            return this;
        }

        #endregion

        #region ComItensChequeEmitidoPreDatado

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FluxoCaixa ComItensChequeEmitidoPreDatado(IEnumerable<FluxoCaixaItemValor> itens)
        {
            var itensSeguros = itens.ToListEmptyWhenNull();
            // Only cheques linked to installments count toward this total. The total is assigned
            // before the empty check, so an empty or null input resets it to zero. Example: linked
            // cheques of 100 and 50 and an unlinked one of 30 give a total of 150, and the 30 goes
            // to the pending values.
            ValorChequeEmitidoPreDatado = itensSeguros
                .Where(x => x.ParcelasVinculadas)
                .Sum(x => x.Valor);

            if (!itensSeguros.Any())
            {
                return this;
            }

            // Cheques without linked installments are not counted in the total. They join the
            // pending list instead, and so appear in ItensPendentes after Build.
            _itensPendentesValor.AddRange(itensSeguros.Where(x => !x.ParcelasVinculadas));
            return this;
        }

        #endregion

        #region ComItensChequeRecebidoPreDatado

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FluxoCaixa ComItensChequeRecebidoPreDatado(IEnumerable<FluxoCaixaItemValor> itens)
        {
            var itensSeguros = itens.ToListEmptyWhenNull();
            // Works like the issued-cheque method: linked cheques sum into this total, which
            // resets to zero on empty input.
            ValorChequeRecebidoPreDatado = itensSeguros
                .Where(x => x.ParcelasVinculadas)
                .Sum(x => x.Valor);

            if (!itensSeguros.Any())
            {
                return this;
            }

            // Received cheques without linked installments join the same pending list as the
            // issued ones.
            _itensPendentesValor.AddRange(itensSeguros.Where(x => !x.ParcelasVinculadas));
            return this;
        }

        #endregion

        #region Build

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual FluxoCaixa Build()
        {
            // Both series start from the same Saldo, so the pending projection is separate from
            // the regular one rather than following it.
            var itensPendentesBase = AgruparPorData(_itensPendentesValor);

            ItensPendentes = CalcularSaldos(itensPendentesBase);

            var itensBase = AgruparPorData(_itensValor);

            Itens = CalcularSaldos(itensBase);

            return this;
        }

        #endregion

        #region AgruparPorData

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<FluxoCaixaItemBase> AgruparPorData(IEnumerable<FluxoCaixaItemValor> itensValor)
        {
            // With no values the series is empty, and CalcularSaldos then returns an empty
            // sequence as well.
            if (itensValor == null || !itensValor.Any())
            {
                return Enumerable.Empty<FluxoCaixaItemBase>();
            }

            // Groups by the exact DateTime, so values on the same day with different times form
            // separate entries. Each group sums receivables and payables by subtype, both nominal
            // and corrected. Values of any other subtype add nothing to the group.
            return itensValor
                .GroupBy(x => x.Data)
                .Select(itemValorData => new FluxoCaixaItemBase(
                    itemValorData.Key,
                    itemValorData.OfType<FluxoCaixaItemValorReceber>().Sum(x => x.Valor),
                    itemValorData.OfType<FluxoCaixaItemValorReceber>().Sum(x => x.ValorCorrigido),
                    itemValorData.OfType<FluxoCaixaItemValorPagar>().Sum(x => x.Valor),
                    itemValorData.OfType<FluxoCaixaItemValorPagar>().Sum(x => x.ValorCorrigido)
                    ));
        }

        #endregion

        #region CalcularSaldos

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<FluxoCaixaItem> CalcularSaldos(IEnumerable<FluxoCaixaItemBase> itensBase)
        {
            // With no entries the result is empty, so Saldo is not carried into any item.
            if (itensBase == null || !itensBase.Any())
            {
                return Enumerable.Empty<FluxoCaixaItem>();
            }

            // GroupBy keeps the order in which dates first appear, so sorting is needed before
            // balances can be chained by date.
            var itensBaseOrderData = itensBase
                .OrderBy(x => x.Data)
                .ToList();

            // The earliest date opens with the builder's Saldo. That is why ComSaldo has to be
            // called before Build.
            var itemBase = new FluxoCaixaItem(
                itensBaseOrderData.First(),
                Saldo);

            var result = new List<FluxoCaixaItem>
            {
                itemBase
            };

            // Each later date opens with the SaldoFinal of the entry before it. Example: with
            // three dates, the third opens with the second's SaldoFinal, which itself started from
            // the first's SaldoFinal.
            for (var i = 1; i <= itensBaseOrderData.Count - 1; i++)
            {
                var itemAnterior = result[i - 1];
                result.Add(new FluxoCaixaItem(itensBaseOrderData[i], itemAnterior.SaldoFinal));
            }

            // The list is built in full here, not lazily. Later changes to Saldo or the value
            // lists therefore don't affect it until Build runs again.
            return result;
        }

        #endregion
    }
}
