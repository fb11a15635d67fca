/*
 * Builds a yearly trial balance over a chart of accounts from up to twelve monthly movement sets,
 * one per month. Callers chain the Com* setters, which store dates, flags, references, accounts
 * and movements and return the same instance, and then call Build. Build flattens the account tree
 * and asks Clean for one item list per month. From those lists it computes per-month totals by
 * account type and passes them with the flattened accounts to Unify, which produces the final
 * items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DemonstrativosResultado
{
    public class BalanceteAnualPlanoContas<T> : IBalanceteAnual, IBalanceteBase where T : Core.EntityTree<PlanoConta>
    {
        private IEnumerable<PlanoConta> _registros;
        /// <summary>
        /// Holds one slot per calendar month, with index 0 for January; slots that are never set
        /// stay null.
        /// </summary>
        private readonly IEnumerable<BalanceteItemBase>[] _movimentos = new IEnumerable<BalanceteItemBase>[12];
        private bool _valorVisivelDre;

        public virtual System.DateTime DataInicial { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public virtual System.DateTime DataFinal { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public virtual bool Consolidado { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public virtual string EmpresaReferencia { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public virtual string ContaReferencia { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public virtual IEnumerable<TotalizacaoItemAnual> Totais { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public virtual IEnumerable<BalanceteItemAnual> Itens { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BalanceteAnualPlanoContas<T> Criar()
        {
            return new BalanceteAnualPlanoContas<T>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BalanceteAnualPlanoContas<T> ComDataInicial(System.DateTime dataInicial)
        {
            // Date drops the time of day, so the period starts at midnight.
            DataInicial = dataInicial.Date;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BalanceteAnualPlanoContas<T> ComDataFinal(System.DateTime dataFinal)
        {
            DataFinal = dataFinal.ToFinalDia();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BalanceteAnualPlanoContas<T> ComValorVisivelDre(bool valorVisivelDre)
        {
            _valorVisivelDre = valorVisivelDre;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BalanceteAnualPlanoContas<T> ComRegistros(IEnumerable<PlanoConta> registros)
        {
            _registros = registros;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BalanceteAnualPlanoContas<T> ComMovimentos(int mes, IEnumerable<BalanceteItemBase> movimentos)
        {
            // The month is 1-based: mes 1 fills slot 0 and mes 12 fills slot 11. A mes of 0 or 13
            // throws IndexOutOfRangeException.
            _movimentos[mes - 1] = movimentos;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BalanceteAnualPlanoContas<T> ComInformacaoConsolidado(bool consolidado)
        {
            Consolidado = consolidado;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BalanceteAnualPlanoContas<T> ComEmpresa(string idEmpresa)
        {
            EmpresaReferencia = idEmpresa;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BalanceteAnualPlanoContas<T> ComContaReferencia(string contaReferencia)
        {
            ContaReferencia = contaReferencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BalanceteAnualPlanoContas<T> Build()
        {
            // Build reads _registros and every _movimentos slot, so ComRegistros and ComMovimentos
            // must be called before it.
            var registros = _registros.Flatten();

            // Selecting over the fixed twelve-slot array always yields twelve monthly lists in
            // month order. The predicate lets every account through when _valorVisivelDre is
            // false, and only accounts with VisivelDre set when it is true.
            var itensMensais = _movimentos.Select(movimentos => 
                _registros.Clean(registros, movimentos, registro => !_valorVisivelDre || registro.VisivelDre)).ToList();

            Totais = ConstroiTotalizacoesMensais(itensMensais);
            // Unify is given the VisivelDre predicate directly, whatever _valorVisivelDre holds.
            Itens = registros.Unify(itensMensais, registro => registro.VisivelDre);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IEnumerable<TotalizacaoItemAnual> ConstroiTotalizacoesMensais(IList<List<BalanceteItem>> itensMensais)
        {
            var totais = new List<TotalizacaoItemAnual>();

            // List position stands for the month, so index 0 gives ObterDescricaoMes(1).
            for (int indexMes = 0; indexMes < itensMensais.Count; indexMes++)
            {
                var mes = HelperDateTime.ObterDescricaoMes(indexMes + 1);

                // Only principal entities that are PlanoConta are counted, grouped by Tipo and
                // summed, so a month yields one total per type present in it. For example, two
                // principal accounts of one type with values 100 and 50 give a single total of 150
                // for that month. A type with no principal items that month gets no entry at all.
                totais.AddRange(itensMensais[indexMes]
                    .Where(x => x.Entity.IsPrincipal && x.Entity is PlanoConta)
                    .GroupBy(x => x.Entity.To<PlanoConta>().Tipo)
                    .Select(x => new TotalizacaoItemAnual(mes, x.Key.RetornarDescricao(), x.Sum(item => item.Valor))));
            }

            return totais;
        }
    }
}
