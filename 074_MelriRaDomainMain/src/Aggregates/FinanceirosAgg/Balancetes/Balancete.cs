/*
 * Builds a trial balance as a fluent builder. Criar starts an empty instance, the Com* methods
 * store the period, flags, references, tree records and movements, and Build computes the item
 * lines and then the per-type totals. Each record is fed the movements, and its resulting entries
 * become BalanceteItem lines. Their sub-items are merged by code and description. The totals are
 * then summed from those lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes
{
    public class Balancete<T> : IBalancete, IBalanceteBase
        where T : EntityTree<T>
    {
        private IEnumerable<T> registros;
        private IEnumerable<BalanceteItemBase> movimentos;

        /// <summary>
        /// Private, so instances come only from Criar.
        /// </summary>
        private Balancete()
        {
            
        }

        /// <summary>
        /// The period, consolidation flag and references are only stored here; Build does not read
        /// them.
        /// </summary>
        public virtual DateTime DataInicial { get; private set; }

        public virtual DateTime DataFinal { get; private set; }

        public virtual bool Consolidado { get; private set; }

        public virtual string EmpresaReferencia { get; private set; }

        public virtual string ContaReferencia { get; private set; }

        public virtual IEnumerable<BalanceteItem> Itens { get; private set; }

        public virtual IEnumerable<TotalizacaoItem> Totais { get; private set; }

        public static Balancete<T> Criar()
        {
            return new Balancete<T>();
        }

        public virtual Balancete<T> ComDataInicial(DateTime dataInicial)
        {
            // Keeps only the date part, so the start is midnight of that day.
            DataInicial = dataInicial.Date;
            return this;
        }

        public virtual Balancete<T> ComDataFinal(DateTime dataFinal)
        {
            DataFinal = dataFinal.ToFinalDia();
            return this;
        }

        public virtual Balancete<T> ComRegistros(IEnumerable<T> registros)
        {
            // Orders the records by CodigoUnico converted to an integer, not as text. Like the
            // rest of the query, this runs lazily when Build enumerates it.
            this.registros = registros.OrderBy(x => x.CodigoUnico.ToInt());
            return this;
        }

        public virtual Balancete<T> ComMovimentos(IEnumerable<BalanceteItemBase> movimentos)
        {
            this.movimentos = movimentos;
            return this;
        }

        public virtual Balancete<T> ComInformacaoConsolidado(bool consolidado)
        {
            Consolidado = consolidado;
            return this;
        }

        public virtual Balancete<T> ComEmpresa(string idEmpresa)
        {
            EmpresaReferencia = idEmpresa;
            return this;
        }

        public virtual Balancete<T> ComContaReferencia(string contaReferencia)
        {
            ContaReferencia = contaReferencia;
            return this;
        }

        /// <summary>
        /// Both ComRegistros and ComMovimentos must be called first, or the LINQ calls receive
        /// null. Itens has to be set before Totais, because CriarTotais reads it.
        /// </summary>
        public virtual Balancete<T> Build()
        {
            Itens = CriarItens();
            Totais = CriarTotais();

            return this;
        }

        private IEnumerable<BalanceteItem> CriarItens()
        {
            // Drops lines whose entity is inactive and whose value is zero or negative.
            // Materializing the list here runs ProcessarItens once per record for each Build call.
            return registros.SelectMany(GerarItensDoRegistro)
                .Where(x => x.Entity.Ativo || x.Valor > 0)
                .ToListEmptyWhenNull();
        }

        private IEnumerable<BalanceteItem> GerarItensDoRegistro(T registro)
        {
            // Changes the record's state with the movements before Obter reads the entries from
            // it.
            registro.ProcessarItens(movimentos);
            return registro.Obter().Select(item => new BalanceteItem(item.Valor, (IEntityTree)item,
                    item.Itens.GroupBy(x => new { x.CodigoUnico,x.Descricao })
                        .Select(grouping => ItemAgrupamento.Criar()
                            .ComCodigoUnico(grouping.Key.CodigoUnico).ComDescricao(grouping.Key.Descricao)
                            .ComValor(grouping.Sum(y => y.Valor)))));
        }

        private IEnumerable<TotalizacaoItem> CriarTotais()
        {
            // Only principal chart-of-account lines count, summed per account type. For example,
            // two principal lines of one type valued 100 and 50 give one total of 150, labeled by
            // RetornarDescricao. The result is lazy and recomputed on each enumeration.
            return Itens
                .Where(x => x.Entity.IsPrincipal && x.Entity is PlanoConta)
                .GroupBy(x => x.Entity.To<PlanoConta>().Tipo)
                .Select(x => new TotalizacaoItem(x.Key.RetornarDescricao(), x.Sum(i => i.Valor)));
        }
    }
}
