/*
 * Builds a twelve-month trial balance over a chart of accounts through a fluent builder. A caller
 * creates an instance with Criar, sets the dates, the account records and each month's movements,
 * plus the company, reference-account and consolidation values, and then calls Build. Build runs
 * each month's movements through the shared account records, keeps the resulting items, and caches
 * them per month. It then turns principal accounts into per-month totals grouped by account type.
 * Itens later reads those caches to produce one row per account, with twelve monthly sums and a
 * yearly figure, so Itens and Totais are meaningful only after Build has run.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DemonstrativosResultado
{
    public class BalanceteAnual<T> : IBalanceteAnual, IBalanceteBase where T : EntityTree<PlanoConta>
    {
        #region Implements

        /// <summary>
        /// Private so that instances come only from Criar; every Com method and Build return this,
        /// so the whole setup chains in one expression.
        /// </summary>
        private BalanceteAnual()
        {

        }

        /// <summary>
        /// Holds only the date part of the value passed to ComDataInicial. Neither this nor
        /// DataFinal is read by any calculation in this class.
        /// </summary>
        public virtual DateTime DataInicial { get; private set; }

        public virtual DateTime DataFinal { get; private set; }

        public virtual bool Consolidado { get; private set; }

        public virtual string EmpresaReferencia { get; private set; }

        public virtual string ContaReferencia { get; private set; }

        /// <summary>
        /// Assigned only by Build, so it stays null until Build has run.
        /// </summary>
        public virtual IEnumerable<TotalizacaoItemAnual> Totais { get; private set; }

        #endregion

        /// <summary>
        /// One cache per month, filled by Build from the matching movements field. Until Build runs
        /// they are null, and reading Itens then throws inside LINQ's Where.
        /// </summary>
        private IEnumerable<BalanceteItem> _itensJaneiro;
        private IEnumerable<BalanceteItem> _itensFevereiro;
        private IEnumerable<BalanceteItem> _itensMarco;
        private IEnumerable<BalanceteItem> _itensAbril;
        private IEnumerable<BalanceteItem> _itensMaio;
        private IEnumerable<BalanceteItem> _itensJunho;
        private IEnumerable<BalanceteItem> _itensJulho;
        private IEnumerable<BalanceteItem> _itensAgosto;
        private IEnumerable<BalanceteItem> _itensSetembro;
        private IEnumerable<BalanceteItem> _itensOutubro;
        private IEnumerable<BalanceteItem> _itensNovembro;
        private IEnumerable<BalanceteItem> _itensDezembro;

        #region BalanceteItem Implements

        public virtual IEnumerable<BalanceteItemAnual> Itens
        {
            // Recomputed on every read with no caching. For each account record, every entry
            // returned by Obter becomes one annual row. Each row rescans all twelve month lists
            // plus ItensAno, so the cost grows with rows times items.
            get { return _registros.SelectMany(registro => registro.Obter().Select(RetornarBalanceteItemAnual)).ToListEmptyWhenNull(); }
        }

        /// <summary>
        /// Matches items to the record by CodigoUnico and sums their Valor per month. A code with
        /// no items in a month yields zero, because Sum over an empty sequence is zero. For
        /// example, two January items for the same code valued 10 and 5 give a January figure of
        /// 15. The last argument sums over ItensAno. It equals the sum of the twelve months only
        /// when no two month items compare equal under BalanceteItem's equality, because Union
        /// drops such duplicates.
        /// </summary>
        private BalanceteItemAnual RetornarBalanceteItemAnual(PlanoConta registro)
        {
            return new BalanceteItemAnual(registro.CodigoUnico
                , registro.Descricao
                , registro.IsPrincipal
                , _itensJaneiro.Where(x => x.CodigoUnico == registro.CodigoUnico).Sum(x => x.Valor)
                , _itensFevereiro.Where(x => x.CodigoUnico == registro.CodigoUnico).Sum(x => x.Valor)
                , _itensMarco.Where(x => x.CodigoUnico == registro.CodigoUnico).Sum(x => x.Valor)
                , _itensAbril.Where(x => x.CodigoUnico == registro.CodigoUnico).Sum(x => x.Valor)
                , _itensMaio.Where(x => x.CodigoUnico == registro.CodigoUnico).Sum(x => x.Valor)
                , _itensJunho.Where(x => x.CodigoUnico == registro.CodigoUnico).Sum(x => x.Valor)
                , _itensJulho.Where(x => x.CodigoUnico == registro.CodigoUnico).Sum(x => x.Valor)
                , _itensAgosto.Where(x => x.CodigoUnico == registro.CodigoUnico).Sum(x => x.Valor)
                , _itensSetembro.Where(x => x.CodigoUnico == registro.CodigoUnico).Sum(x => x.Valor)
                , _itensOutubro.Where(x => x.CodigoUnico == registro.CodigoUnico).Sum(x => x.Valor)
                , _itensNovembro.Where(x => x.CodigoUnico == registro.CodigoUnico).Sum(x => x.Valor)
                , _itensDezembro.Where(x => x.CodigoUnico == registro.CodigoUnico).Sum(x => x.Valor)
                , ItensAno.Where(x => x.CodigoUnico == registro.CodigoUnico).Sum(x => x.Valor));
        }

        #endregion

        #region BalanceteBase

        /// <summary>
        /// The only way to obtain an instance, since the constructor is private.
        /// </summary>
        public static BalanceteAnual<T> Criar()
        {
            return new BalanceteAnual<T>();
        }

        public virtual BalanceteAnual<T> ComDataInicial(DateTime dataInicial)
        {
            // .Date drops the time of day, so a value at 15:30 becomes midnight of the same day.
            DataInicial = dataInicial.Date;

            return this;
        }

        public virtual BalanceteAnual<T> ComDataFinal(DateTime dataFinal)
        {
            DataFinal = dataFinal.ToFinalDia();

            return this;
        }

        // Registros (Conta)
        private IEnumerable<PlanoConta> _registros = null;

        // Movimentos
        private IEnumerable<BalanceteItemBase> _movimentosJaneiro = null;
        private IEnumerable<BalanceteItemBase> _movimentosFevereiro = null;
        private IEnumerable<BalanceteItemBase> _movimentosMarco = null;
        private IEnumerable<BalanceteItemBase> _movimentosAbril = null;
        private IEnumerable<BalanceteItemBase> _movimentosMaio = null;
        private IEnumerable<BalanceteItemBase> _movimentosJunho = null;
        private IEnumerable<BalanceteItemBase> _movimentosJulho = null;
        private IEnumerable<BalanceteItemBase> _movimentosAgosto = null;
        private IEnumerable<BalanceteItemBase> _movimentosSetembro = null;
        private IEnumerable<BalanceteItemBase> _movimentosOutubro = null;
        private IEnumerable<BalanceteItemBase> _movimentosNovembro = null;
        private IEnumerable<BalanceteItemBase> _movimentosDezembro = null;

        /// <summary>
        /// Required before Build: ProcessarItens calls SelectMany on this field, so a null here
        /// makes Build throw. The same record instances are reprocessed for every month, which
        /// means they carry month-specific state while Build runs.
        /// </summary>
        public virtual BalanceteAnual<T> ComRegistros(IEnumerable<PlanoConta> registros)
        {
            _registros = registros;

            return this;
        }

        /// <summary>
        /// Each month setter only stores its sequence. A month left unset stays null and is passed
        /// as null to every record's ProcessarItens during Build.
        /// </summary>
        public virtual BalanceteAnual<T> ComMovimentosJaneiro(IEnumerable<BalanceteItemBase> movimentosJaneiro)
        {
            _movimentosJaneiro = movimentosJaneiro;

            return this;
        }

        public virtual BalanceteAnual<T> ComMovimentosFevereiro(IEnumerable<BalanceteItemBase> movimentosFevereiro)
        {
            _movimentosFevereiro = movimentosFevereiro;

            return this;
        }

        public virtual BalanceteAnual<T> ComMovimentosMarco(IEnumerable<BalanceteItemBase> movimentosMarco)
        {
            _movimentosMarco = movimentosMarco;

            return this;
        }

        public virtual BalanceteAnual<T> ComMovimentosAbril(IEnumerable<BalanceteItemBase> movimentosAbril)
        {
            _movimentosAbril = movimentosAbril;

            return this;
        }

        public virtual BalanceteAnual<T> ComMovimentosMaio(IEnumerable<BalanceteItemBase> movimentosMaio)
        {
            _movimentosMaio = movimentosMaio;

            return this;
        }

        public virtual BalanceteAnual<T> ComMovimentosJunho(IEnumerable<BalanceteItemBase> movimentosJunho)
        {
            _movimentosJunho = movimentosJunho;

            return this;
        }

        public virtual BalanceteAnual<T> ComMovimentosJulho(IEnumerable<BalanceteItemBase> movimentosJulho)
        {
            _movimentosJulho = movimentosJulho;

            return this;
        }

        public virtual BalanceteAnual<T> ComMovimentosAgosto(IEnumerable<BalanceteItemBase> movimentosAgosto)
        {
            _movimentosAgosto = movimentosAgosto;

            return this;
        }

        public virtual BalanceteAnual<T> ComMovimentosSetembro(IEnumerable<BalanceteItemBase> movimentosSetembro)
        {
            _movimentosSetembro = movimentosSetembro;

            return this;
        }

        public virtual BalanceteAnual<T> ComMovimentosOutubro(IEnumerable<BalanceteItemBase> movimentosOutubro)
        {
            _movimentosOutubro = movimentosOutubro;

            return this;
        }

        public virtual BalanceteAnual<T> ComMovimentosNovembro(IEnumerable<BalanceteItemBase> movimentosNovembro)
        {
            _movimentosNovembro = movimentosNovembro;

            return this;
        }

        public virtual BalanceteAnual<T> ComMovimentosDezembro(IEnumerable<BalanceteItemBase> movimentosDezembro)
        {
            _movimentosDezembro = movimentosDezembro;

            return this;
        }

        /// <summary>
        /// Stored for the interface. No calculation in this class reads this value,
        /// EmpresaReferencia or ContaReferencia.
        /// </summary>
        public virtual BalanceteAnual<T> ComInformacaoConsolidado(bool consolidado)
        {
            Consolidado = consolidado;

            return this;
        }

        public virtual BalanceteAnual<T> ComEmpresa(string idEmpresa)
        {
            EmpresaReferencia = idEmpresa;

            return this;
        }

        public virtual BalanceteAnual<T> ComContaReferencia(string contaReferencia)
        {
            ContaReferencia = contaReferencia;

            return this;
        }

        /// <summary>
        /// Months must be processed one at a time, because each call to ProcessarItens overwrites
        /// state in the shared records. Totais must come last, because ProcessarTotais reads all
        /// twelve month caches. Calling Build again recomputes every cache from the current
        /// movements.
        /// </summary>
        public virtual BalanceteAnual<T> Build()
        {
            _itensJaneiro = ProcessarItens(_movimentosJaneiro);
            _itensFevereiro = ProcessarItens(_movimentosFevereiro);
            _itensMarco = ProcessarItens(_movimentosMarco);
            _itensAbril = ProcessarItens(_movimentosAbril);
            _itensMaio = ProcessarItens(_movimentosMaio);
            _itensJunho = ProcessarItens(_movimentosJunho);
            _itensJulho = ProcessarItens(_movimentosJulho);
            _itensAgosto = ProcessarItens(_movimentosAgosto);
            _itensSetembro = ProcessarItens(_movimentosSetembro);
            _itensOutubro = ProcessarItens(_movimentosOutubro);
            _itensNovembro = ProcessarItens(_movimentosNovembro);
            _itensDezembro = ProcessarItens(_movimentosDezembro);

            Totais = ProcessarTotais();

            return this;
        }

        private IEnumerable<BalanceteItem> ProcessarItens(IEnumerable<BalanceteItemBase> movimentos)
        {
            // For each record, the month's movements are first applied with ProcessarItens. Obter
            // is then read, and each entry's Valor is copied into a new BalanceteItem. The
            // SelectMany lambda runs only when the sequence is enumerated. The trailing helper
            // must therefore materialize the result at this point, or the values would be read
            // after a later month had already reprocessed the same records. Only items whose
            // entity is active, or whose value is strictly positive, are kept. An inactive account
            // valued 2 is kept, while one valued 0 or -3 is dropped.
            return _registros.SelectMany(registro =>
                    {
                        registro.ProcessarItens(movimentos);

                        return registro.Obter().Select(item => new BalanceteItem(item.Valor, item));
                    })
                    .Where(x => x.Entity.Ativo || x.Valor > decimal.Zero)
                    .ToListEmptyWhenNull();
        }

        /// <summary>
        /// For each month, only principal items whose entity is a PlanoConta are kept. They are
        /// grouped by Tipo, and each group becomes one row labelled with the month name and the
        /// type's description, carrying the group's sum. For example, January principal items of
        /// one type valued 100 and 40 produce a single January row of 140. A month with no
        /// principal items adds no rows.
        /// </summary>
        private IEnumerable<TotalizacaoItemAnual> ProcessarTotais()
        {

            // Rows are appended month by month, so the list is ordered January through December,
            // and within a month it follows GroupBy's first-seen order of types.
            var listRetorno = new List<TotalizacaoItemAnual>();

            listRetorno.AddRange(_itensJaneiro.Where(x => x.Entity.IsPrincipal && x.Entity is PlanoConta)
                .GroupBy(x => x.Entity.To<PlanoConta>().Tipo)
                .Select(x => new TotalizacaoItemAnual("Janeiro", x.Key.RetornarDescricao(), x.Sum(i => i.Valor)))
                .ToListEmptyWhenNull());

            listRetorno.AddRange(_itensFevereiro.Where(x => x.Entity.IsPrincipal && x.Entity is PlanoConta)
                .GroupBy(x => x.Entity.To<PlanoConta>().Tipo)
                .Select(x => new TotalizacaoItemAnual("Fevereiro", x.Key.RetornarDescricao(), x.Sum(i => i.Valor)))
                .ToListEmptyWhenNull());

            listRetorno.AddRange(_itensMarco.Where(x => x.Entity.IsPrincipal && x.Entity is PlanoConta)
                .GroupBy(x => x.Entity.To<PlanoConta>().Tipo)
                .Select(x => new TotalizacaoItemAnual("Março", x.Key.RetornarDescricao(), x.Sum(i => i.Valor)))
                .ToListEmptyWhenNull());

            listRetorno.AddRange(_itensAbril.Where(x => x.Entity.IsPrincipal && x.Entity is PlanoConta)
                .GroupBy(x => x.Entity.To<PlanoConta>().Tipo)
                .Select(x => new TotalizacaoItemAnual("Abril", x.Key.RetornarDescricao(), x.Sum(i => i.Valor)))
                .ToListEmptyWhenNull());

            listRetorno.AddRange(_itensMaio.Where(x => x.Entity.IsPrincipal && x.Entity is PlanoConta)
                .GroupBy(x => x.Entity.To<PlanoConta>().Tipo)
                .Select(x => new TotalizacaoItemAnual("Maio", x.Key.RetornarDescricao(), x.Sum(i => i.Valor)))
                .ToListEmptyWhenNull());

            listRetorno.AddRange(_itensJunho.Where(x => x.Entity.IsPrincipal && x.Entity is PlanoConta)
                .GroupBy(x => x.Entity.To<PlanoConta>().Tipo)
                .Select(x => new TotalizacaoItemAnual("Junho", x.Key.RetornarDescricao(), x.Sum(i => i.Valor)))
                .ToListEmptyWhenNull());

            listRetorno.AddRange(_itensJulho.Where(x => x.Entity.IsPrincipal && x.Entity is PlanoConta)
                .GroupBy(x => x.Entity.To<PlanoConta>().Tipo)
                .Select(x => new TotalizacaoItemAnual("Julho", x.Key.RetornarDescricao(), x.Sum(i => i.Valor)))
                .ToListEmptyWhenNull());

            listRetorno.AddRange(_itensAgosto.Where(x => x.Entity.IsPrincipal && x.Entity is PlanoConta)
                .GroupBy(x => x.Entity.To<PlanoConta>().Tipo)
                .Select(x => new TotalizacaoItemAnual("Agosto", x.Key.RetornarDescricao(), x.Sum(i => i.Valor)))
                .ToListEmptyWhenNull());

            listRetorno.AddRange(_itensSetembro.Where(x => x.Entity.IsPrincipal && x.Entity is PlanoConta)
                .GroupBy(x => x.Entity.To<PlanoConta>().Tipo)
                .Select(x => new TotalizacaoItemAnual("Setembro", x.Key.RetornarDescricao(), x.Sum(i => i.Valor)))
                .ToListEmptyWhenNull());

            listRetorno.AddRange(_itensOutubro.Where(x => x.Entity.IsPrincipal && x.Entity is PlanoConta)
                .GroupBy(x => x.Entity.To<PlanoConta>().Tipo)
                .Select(x => new TotalizacaoItemAnual("Outubro", x.Key.RetornarDescricao(), x.Sum(i => i.Valor)))
                .ToListEmptyWhenNull());

            listRetorno.AddRange(_itensNovembro.Where(x => x.Entity.IsPrincipal && x.Entity is PlanoConta)
                .GroupBy(x => x.Entity.To<PlanoConta>().Tipo)
                .Select(x => new TotalizacaoItemAnual("Novembro", x.Key.RetornarDescricao(), x.Sum(i => i.Valor)))
                .ToListEmptyWhenNull());

            listRetorno.AddRange(_itensDezembro.Where(x => x.Entity.IsPrincipal && x.Entity is PlanoConta)
                .GroupBy(x => x.Entity.To<PlanoConta>().Tipo)
                .Select(x => new TotalizacaoItemAnual("Dezembro", x.Key.RetornarDescricao(), x.Sum(i => i.Valor)))
                .ToListEmptyWhenNull());

            return listRetorno;
        }

        #endregion
        #region Saldo Anual

        /// <summary>
        /// Rebuilt lazily on every access. RetornarBalanceteItemAnual reads it once per annual row,
        /// so the twelve-way Union runs again for each row. Union removes items that compare equal
        /// under BalanceteItem's equality, which can make the yearly sum smaller than the sum of
        /// the monthly figures.
        /// </summary>
        private IEnumerable<BalanceteItem> ItensAno
        {
            get
            {
                return _itensJaneiro
                    .Union(_itensFevereiro)
                    .Union(_itensMarco)
                    .Union(_itensAbril)
                    .Union(_itensMaio)
                    .Union(_itensJunho)
                    .Union(_itensJulho)
                    .Union(_itensAgosto)
                    .Union(_itensSetembro)
                    .Union(_itensOutubro)
                    .Union(_itensNovembro)
                    .Union(_itensDezembro);
            }
        }

        #endregion
    }
}
