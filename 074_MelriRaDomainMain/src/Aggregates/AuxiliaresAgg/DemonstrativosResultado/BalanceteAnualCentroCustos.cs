/*
 * Assembles an annual cost-centre balance sheet through chained setters, each of which stores a
 * value and returns the same instance, followed by Build. Build joins the stored cost-centre
 * records with each of the twelve monthly movement slots and derives per-month totals from the
 * principal cost centres. It then joins the records with all twelve monthly results to fill Itens.
 * ComRegistros and the ComMovimentos calls must come before Build, because Build reads the records
 * field and every movement slot at the moment it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Linq;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DemonstrativosResultado
{
    public class BalanceteAnualCentroCustos<T> : IBalanceteAnual, IBalanceteBase where T : EntityTree<CentroCusto>
    {
        private IEnumerable<CentroCusto> registros;
        /// <summary>
        /// Holds one slot per month, index 0 for month 1 through index 11 for month 12. Slots that
        /// ComMovimentos never sets stay null and are still passed to Build's join.
        /// </summary>
        private readonly IEnumerable<BalanceteItemBase>[] movimentos = new IEnumerable<BalanceteItemBase>[12];

        public virtual DateTime DataInicial { get; private set; }
        public virtual DateTime DataFinal { get; private set; }
        public virtual bool Consolidado { get; private set; }
        public virtual string EmpresaReferencia { get; private set; }
        public virtual string ContaReferencia { get; private set; }
        public virtual IEnumerable<TotalizacaoItemAnual> Totais { get; private set; }
        public virtual IEnumerable<BalanceteItemAnual> Itens { get; private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BalanceteAnualCentroCustos<T> Criar()
        {
            return new BalanceteAnualCentroCustos<T>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BalanceteAnualCentroCustos<T> ComDataInicial(DateTime dataInicial)
        {
            this.DataInicial = dataInicial.Date;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BalanceteAnualCentroCustos<T> ComDataFinal(DateTime dataFinal)
        {
            this.DataFinal = dataFinal.ToFinalDia();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BalanceteAnualCentroCustos<T> ComRegistros(IEnumerable<CentroCusto> registros)
        {
            this.registros = registros;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BalanceteAnualCentroCustos<T> ComMovimentos(int mes, IEnumerable<BalanceteItemBase> movimentos)
        {
            // mes is taken as 1 to 12, so mes 3 lands in slot 2. A value outside that range throws
            // IndexOutOfRangeException. Calling again with the same month replaces the earlier
            // movements.
            this.movimentos[mes - 1] = movimentos;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BalanceteAnualCentroCustos<T> ComInformacaoConsolidado(bool consolidado)
        {
            this.Consolidado = consolidado;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BalanceteAnualCentroCustos<T> ComEmpresa(string idEmpresa)
        {
            this.EmpresaReferencia = idEmpresa;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BalanceteAnualCentroCustos<T> ComContaReferencia(string contaReferencia)
        {
            this.ContaReferencia = contaReferencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BalanceteAnualCentroCustos<T> Build()
        {
            var registros = this.registros.ToList();
            // Produces one list per slot in array order, so position 0 of the result is month 1.
            // GetTotalizacaoItem relies on this order to name each month from its index.
            var itensMensaisList = this.movimentos
                                       .Select(movimentos => this.registros.JoinRecursive(registros, movimentos, registro => true)).ToList();

            this.Totais = GetTotalizacaoItem(itensMensaisList);
            this.Itens = registros.JoinRecursive(itensMensaisList, registro => true);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IEnumerable<TotalizacaoItemAnual> GetTotalizacaoItem(IList<List<BalanceteItem>> itensMensais)
        {
            var totais = new List<TotalizacaoItemAnual>();
            for (var index = 0; index < itensMensais.Count; index++)
            {
                var mes = HelperDateTime.ObterDescricaoMes(index + 1);
                // Only items whose entity is flagged principal and is a CentroCusto contribute.
                // Each one yields a total labelled with that month's description and the fixed
                // category Neutro, so a month with two such items adds two entries.
                totais.AddRange(itensMensais[index]
                                .Where(x => x.Entity.IsPrincipal && x.Entity is CentroCusto)
                                .Select(x => new TotalizacaoItemAnual(mes, "Neutro", x.Valor)));
            }
            return totais;
        }
    }
}
