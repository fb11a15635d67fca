/*
 * Builds monthly sales-goal reports and maps goal entities to and from DTOs for the base CRUD
 * service. ObterMetas and ObterMetaGeral follow the same steps. Each loads the company's movements
 * for the month of mesAnoBase and takes out their valid items. It subtracts the items of that
 * month's effected sale exchanges (TrocaVenda) and looks up the people referenced on the items. It
 * then fills in each person's monthly goal. ObterBaseCalculo chooses which item total counts
 * toward a goal. The two repository readers are injected once and only read from.
 */
namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    #region

    using MelriRa.Application.Core.Contracts.CadastrosModulo;
    using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Metas;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Data.Core.Interfaces;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;

    using MelriRa.Application.Main.Dto.Cadastros.Metas;

    #endregion

    /// <summary>
    /// The meta app service.
    /// </summary>
    public class MetaAppService : CrudAppService<Meta, MetaDto>, IMetaAppService
    {
        #region Fields

        /// <summary>
        /// Reads movements (sales and sale exchanges) whose items feed the goal totals.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;

        /// <summary>
        /// Reads people: sellers and technicians in the reports, and the company record that
        /// carries the overall goal.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// The goal repositories go to the CRUD base class. The movement and person readers are
        /// kept for the report queries.
        /// </summary>
        public MetaAppService(
            IRepositoryRead<Meta> metaRepositoryRead, 
            IRepositoryWrite<Meta> metaRepositoryWrite, 
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead, 
            IPessoaRepositoryRead pessoaRepositoryRead)
            : base(metaRepositoryRead, metaRepositoryWrite)
        {
            this._movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            this._pessoaRepositoryRead = pessoaRepositoryRead;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Converts through MetaProjection so the base CRUD operations can persist a DTO as a Meta
        /// entity.
        /// </summary>
        protected override Meta Morfar(MetaDto dto)
        {
            return MetaProjection.Morfar(dto);
        }

        protected override MetaDto Projetar(Meta objeto)
        {
            return MetaProjection.ProjectedAsDto(objeto);
        }

        protected override IEnumerable<MetaDto> Projetar(IEnumerable<Meta> lista)
        {
            return MetaProjection.ProjectedAsCollectionDto(lista);
        }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Returns the given DTO unchanged, wrapped in a task started on the default task
        /// scheduler.
        /// </summary>
        public Task<MetaDto> PreencherDto(MetaDto dto)
        {
            return Task.Factory.StartNew<MetaDto>(() => dto);
        }

        /// <summary>
        /// The obter dto.
        /// </summary>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public Task<MetaDto> ObterDto()
        {
            // Hands back a blank MetaDto inside a task, for forms that start a new goal.
            return Task.Factory.StartNew(() => new MetaDto());
        }

        /// <summary>
        /// The obter metas.
        /// </summary>
        /// <param name="mesAnoBase">
        /// The mes ano base.
        /// </param>
        /// <param name="origem">
        /// The origem.
        /// </param>
        /// <param name="situacao">
        /// The situacao.
        /// </param>
        /// <param name="usuarioIdentity">
        /// The usuario identity.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<IEnumerable<ItensMovimentadosPorVendedorMetaDto>> ObterMetas(DateTime mesAnoBase, int origem, int situacao, BaseCalculoComissao tipoBaseCalculo, IUsuarioIdentity usuarioIdentity)
        {
            // Last calendar day of the base month, so the filter covers the whole month. For
            // example, a 30-day month gives day 30 and a 31-day month gives day 31.
            var dataFim = new DateTime(mesAnoBase.Year, mesAnoBase.Month, DateTime.DaysInMonth(mesAnoBase.Year, mesAnoBase.Month));

            // Specifications are nested from the inside out. The company filter comes first, then
            // emission date from day 1 to dataFim, then the caller's situacao and origem, normal
            // emission purpose, and goal-controlled operation nature.
            var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(
                 MovimentacaoSpecification.PorNaturezaOperacaoControleMeta(
                  MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                    MovimentacaoSpecification.PorOrigem(
                     MovimentacaoSpecification.PorSituacao(
                      MovimentacaoSpecification.PorDataEmissao(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), new DateTime(mesAnoBase.Year, mesAnoBase.Month, 1), new DateTime(mesAnoBase.Year, mesAnoBase.Month, dataFim.Day)),
                      situacao), origem))));

            // Keeps only items that name a seller or a technician, are not cancelled, and count
            // toward the financial total. The seller reference wins. The technician is used only
            // when the seller is empty, so each item is credited to exactly one person.
            var itens = movimentacoes.SelectMany(movimentacao => movimentacao.Itens.Where(item => (!item.VendedorReferencia.IsDefaultOrEmpty() || !item.TecnicoReferencia.IsDefaultOrEmpty()) && !item.Cancelado && item.CompoeTotalFinanceiro).Select(
                item => new DadosRelatorioItensMovimentadosPorVendedorDto
                {
                    VendedorId = item.VendedorReferencia.IsDefaultOrEmpty() ? item.TecnicoReferencia.ToStringEmptyWhenDefault() : item.VendedorReferencia.ToStringEmptyWhenDefault(),
                    TotalLiquido = ObterBaseCalculo(tipoBaseCalculo, item)
                })).ToListEmptyWhenNull();

            // Collects the credited person references from every item, including ones the filter
            // above drops. The list can therefore be larger than needed, but it covers every
            // VendedorId used later.
            var vendedoresReferenceList =
                movimentacoes.SelectMany(
                    m => m.Itens.Select(item => item.VendedorReferencia.IsDefaultOrEmpty() ? item.TecnicoReferencia : item.VendedorReferencia))
                    .ToListEmptyWhenNull();

            // Loads all referenced people in one query, so the loop below needs no further
            // repository calls per seller.
            var vendedoresList =
                 _pessoaRepositoryRead.GetIn(x => x.Id, vendedoresReferenceList)
                    .ToListEmptyWhenNull();

            // Exchanges (TrocaVenda) of effected sales in the same month, read with fixed status,
            // origin and nature instead of the caller's filters.
            var movimentacoesDevolvidas = (await _movimentacaoRepositoryRead.FindAsync(
              MovimentacaoSpecification.PorNaturezaOperacao(
               MovimentacaoSpecification.PorOrigem(
                MovimentacaoSpecification.PorSituacao(
                 MovimentacaoSpecification.PorDataEmissao(
                  EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(
                   usuarioIdentity.IdEmpresa),
                   new DateTime(mesAnoBase.Year, mesAnoBase.Month, 1),
                   new DateTime(mesAnoBase.Year, mesAnoBase.Month, dataFim.Day)),
                (int)eSituacaoMovimento.Efetivado), (int)eOrigemMovimentacao.Venda), (int)eNaturezaOperacao.TrocaVenda)));

            // Unlike the sales items, returned items are credited only through VendedorReferencia,
            // and their amount is always TotalLiquido regardless of tipoBaseCalculo.
            var itensDevolvidos = movimentacoesDevolvidas.SelectMany(
                movimentacao => movimentacao.Itens.Where(item => (!item.VendedorReferencia.IsDefaultOrEmpty() || !item.TecnicoReferencia.IsDefaultOrEmpty()) && !item.Cancelado && item.CompoeTotalFinanceiro).Select(
                    item => new DadosRelatorioItensMovimentadosPorVendedorDto
                    {
                        VendedorId = item.VendedorReferencia.ToStringEmptyWhenDefault(),
                        TotalLiquido = item.TotalLiquido
                    })).ToListEmptyWhenNull();

            // Adds up the returns per seller id so they can be subtracted from that seller's
            // sales.
            var totalItensDevolvidos = itensDevolvidos.GroupBy(x => x.VendedorId).Select(
                item => new ItensMovimentadosPorVendedorMetaDto { VendedorId = item.Key, TotalLiquido = item.Sum(x => x.TotalLiquido) }).ToListEmptyWhenNull();

            // Net per seller is sales minus that seller's returns. If seller A has items of 100
            // and 50 and returns of 30, the result is 120. Sellers with returns but no sales do
            // not appear, because the grouping is over sales only.
            var itensMovimentados = itens.GroupBy(x => x.VendedorId).Select(item => new ItensMovimentadosPorVendedorMetaDto
            { 
                VendedorId = item.Key, 
                TotalLiquido = item.Sum(x => x.TotalLiquido) - totalItensDevolvidos?.Where(x => x.VendedorId.Equals(item.Key)).Sum(y => y.TotalLiquido) ?? 0
            }).ToListEmptyWhenNull();

            // With no sales in the month, the people loop is skipped and an empty sequence is
            // returned.
            if (!itensMovimentados.Any())
            {
                return Enumerable.Empty<ItensMovimentadosPorVendedorMetaDto>();
            }

            foreach (var item in itensMovimentados)
            {
                // The seller id string is parsed back into an id to match the loaded people. An
                // entry with no matching person gets no name or goal here.
                var vendedor = vendedoresList.FirstOrDefault(pessoa => pessoa.Id.Equals(HelperObjectId.TryParseReferencia(item.VendedorId)));

                if (vendedor.IsNull())
                {
                    continue;
                }

                item.VendedorNome = vendedor.Nome.ToStringEmptyWhenNull();
                // If the person's Fisica record has a seller part, that part's goal for the base
                // month is used. Otherwise the technician's goal is used. Any missing link gives
                // 0.
                item.ValorMeta = vendedor.To<Fisica>()?.Vendedor?.IsExactlyObject() ?? false
                    ? vendedor.To<Fisica>()?.Vendedor?.Meta?.ObterValorMeta(mesAnoBase.Month) ?? 0
                    : vendedor.To<Fisica>()?.Tecnico?.Meta?.ObterValorMeta(mesAnoBase.Month) ?? 0;
            }

            // Only entries with a positive goal are returned, which drops people without a goal
            // for this month.
            return itensMovimentados.Where(x => x.ValorMeta > 0);
        }

        /// <summary>
        /// Builds the company-wide goal view: a running net total per day, the company goal, and
        /// the month's net achieved amount.
        /// </summary>
        public async Task<MetaGeralRelatorioDto> ObterMetaGeral(DateTime mesAnoBase, int origem, int situacao, BaseCalculoComissao tipoBaseCalculo, IUsuarioIdentity usuarioIdentity)
        {
            var metaGeral = new MetaGeralRelatorioDto();

            var dataFim = new DateTime(mesAnoBase.Year, mesAnoBase.Month, DateTime.DaysInMonth(mesAnoBase.Year, mesAnoBase.Month));

            var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(
                 MovimentacaoSpecification.PorNaturezaOperacaoControleMeta(
                  MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                    MovimentacaoSpecification.PorOrigem(
                     MovimentacaoSpecification.PorSituacao(
                      MovimentacaoSpecification.PorDataEmissao(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), new DateTime(mesAnoBase.Year, mesAnoBase.Month, 1), new DateTime(mesAnoBase.Year, mesAnoBase.Month, dataFim.Day)),
                      situacao), origem))));

            // Unlike ObterMetas, items need no seller or technician reference. Every non-cancelled
            // item that counts financially enters the company total, and its date is kept for
            // grouping by day.
            var itens = movimentacoes.SelectMany(
                  movimentacao => movimentacao.Itens.Where(item => !item.Cancelado && item.CompoeTotalFinanceiro).Select(
                      item => new DadosRelatorioItensMovimentadosPorVendedorDto
                      {
                          VendedorId = item.VendedorReferencia.IsDefaultOrEmpty() ? item.TecnicoReferencia.ToStringEmptyWhenDefault() : item.VendedorReferencia.ToStringEmptyWhenDefault(),
                          TotalLiquido = ObterBaseCalculo(tipoBaseCalculo, item),
                          Data = item.DataHora
                      })).ToListEmptyWhenNull();

            var vendedoresReferenceList =
                movimentacoes.SelectMany(
                    m => m.Itens.Select(item => item.VendedorReferencia.IsDefaultOrEmpty() ? item.TecnicoReferencia : item.VendedorReferencia))
                    .ToListEmptyWhenNull();

            var vendedoresList =
                 _pessoaRepositoryRead.GetIn(x => x.Id, vendedoresReferenceList)
                    .ToListEmptyWhenNull();

            var movimentacoesDevolvidas = (await _movimentacaoRepositoryRead.FindAsync(
              MovimentacaoSpecification.PorNaturezaOperacao(
               MovimentacaoSpecification.PorOrigem(
                MovimentacaoSpecification.PorSituacao(
                 MovimentacaoSpecification.PorDataEmissao(
                  EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(
                   usuarioIdentity.IdEmpresa),
                   new DateTime(mesAnoBase.Year, mesAnoBase.Month, 1),
                   new DateTime(mesAnoBase.Year, mesAnoBase.Month, dataFim.Day)),
                (int)eSituacaoMovimento.Efetivado), (int)eOrigemMovimentacao.Venda), (int)eNaturezaOperacao.TrocaVenda)));

            // Returned items here use the chosen calculation base and keep their date, so they can
            // be subtracted day by day.
            var itensDevolvidos = movimentacoesDevolvidas.SelectMany(
                movimentacao => movimentacao.Itens.Where(item => !item.Cancelado && item.CompoeTotalFinanceiro).Select(
                    item => new DadosRelatorioItensMovimentadosPorVendedorDto
                    {
                        VendedorId = item.VendedorReferencia.ToStringEmptyWhenDefault(),
                        TotalLiquido = ObterBaseCalculo(tipoBaseCalculo, item),
                        Data = item.DataHora
                    })).ToListEmptyWhenNull();

            // Return totals are grouped by calendar day. The key is the date without its time.
            var totalItensDevolvidos = itensDevolvidos.GroupBy(x => x.Data.Date).Select(
                item => new ItensMovimentadosPorVendedorMetaDto { DataHora = item.Key, TotalLiquido = item.Sum(x => x.TotalLiquido) }).ToListEmptyWhenNull();

            // Each day's value is cumulative. It is every item dated up to that day's ToFinalDia
            // bound, minus every return up to that bound. For example, with sales of 100 on day 1,
            // 200 on day 2 and a 50 return on day 2, the values are 100 and 250.
            var itensMovimentados = itens.GroupBy(x => x.Data.Date).Select(item => new ItensMovimentadosPorVendedorMetaDto
            {
                DataHora = item.Key,
                TotalLiquido = itens.Where(x => x.Data <= item.Key.ToFinalDia()).Sum(x => x.TotalLiquido) - totalItensDevolvidos?.Where(x => x.DataHora <= item.Key.ToFinalDia()).Sum(y => y.TotalLiquido) ?? 0
            }).ToListEmptyWhenNull();

            // With no sales, a fresh report DTO is returned, and MetaGeral and MetaAlcancada are
            // not filled.
            if (!itensMovimentados.Any())
            {
                return new MetaGeralRelatorioDto();
            }

            // Same person lookup and goal choice as in ObterMetas, applied to the daily entries.
            foreach (var item in itensMovimentados)
            {
                var vendedor = vendedoresList.FirstOrDefault(pessoa => pessoa.Id.Equals(HelperObjectId.TryParseReferencia(item.VendedorId)));

                if (vendedor.IsNull())
                {
                    continue;
                }

                item.VendedorNome = vendedor.Nome.ToStringEmptyWhenNull();
                item.ValorMeta = vendedor.To<Fisica>()?.Vendedor?.IsExactlyObject() ?? false
                    ? vendedor.To<Fisica>()?.Vendedor?.Meta?.ObterValorMeta(mesAnoBase.Month) ?? 0
                    : vendedor.To<Fisica>()?.Tecnico?.Meta?.ObterValorMeta(mesAnoBase.Month) ?? 0;
            }

            // The overall goal is read from the company's own person record, seen as an Emitente,
            // for the base month. It falls back to 0 when the record, the Emitente view or its
            // goal is missing.
            metaGeral.MetaGeral = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa))?.To<Emitente>()?.Meta?.ObterValorMeta(mesAnoBase.Month) ?? 0;
            // Achieved amount for the whole month: all counted sales minus all returns.
            metaGeral.MetaAlcancada = itens.Sum(x => x.TotalLiquido) - totalItensDevolvidos?.Sum(y => y.TotalLiquido) ?? 0;
            metaGeral.Itens = itensMovimentados;
            
            return metaGeral;
        }

        #endregion

        /// <summary>
        /// Maps the commission base type to an item total. BaseBruta uses TotalBruto, BaseLiquida
        /// uses Total, and BasePosRateioDesconto uses TotalLiquido. Any other value contributes 0,
        /// so items under an unknown base add nothing to the goals.
        /// </summary>
        protected decimal ObterBaseCalculo(BaseCalculoComissao tipo, IItem item)
        {
            switch (tipo)
            {
                case BaseCalculoComissao.BaseBruta:
                    return item.TotalBruto;
                case BaseCalculoComissao.BaseLiquida:
                    return item.Total;
                case BaseCalculoComissao.BasePosRateioDesconto:
                    return item.TotalLiquido;
                default:
                    return decimal.Zero;
            }
        }
    }
}
