/*
 * Application service for financial entry presets that combines the generic CRUD base with two
 * tree repositories. PreencherDto fills a DTO with the active chart-of-accounts and cost-center
 * options. ObterDto applies it to a new empty DTO. ObterPredefinicaoLancamentoFinanceiro loads one
 * preset by a text reference.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PredefinicaoLancamentosFinanceiros;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    public class PredefinicaoLancamentoFinanceiroAppService : CrudAppService<PredefinicaoLancamentoFinanceiro, PredefinicaoLancamentoFinanceiroDto>, IPredefinicaoLancamentoFinanceiroAppService
    {
        /// <summary>
        /// Tree repositories read only to fill the option lists in PreencherDto.
        /// </summary>
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryTreeRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryTreeRead;

        public PredefinicaoLancamentoFinanceiroAppService(IRepositoryRead<PredefinicaoLancamentoFinanceiro> predefinicaoLancamentoFinanceiroRepositoryRead, IRepositoryWrite<PredefinicaoLancamentoFinanceiro> predefinicaoLancamentoFinanceiroRepositoryWrite, IRepositoryTreeRead<PlanoConta> planoContaRepositoryTreeRead,
            IRepositoryTreeRead<CentroCusto> centroCustoRepositoryTreeRead) : base(predefinicaoLancamentoFinanceiroRepositoryRead, predefinicaoLancamentoFinanceiroRepositoryWrite)
        {
            _planoContaRepositoryTreeRead = planoContaRepositoryTreeRead;
            _centroCustoRepositoryTreeRead = centroCustoRepositoryTreeRead;
        }

        protected override PredefinicaoLancamentoFinanceiro Morfar(PredefinicaoLancamentoFinanceiroDto dto)
        {
            return dto.Morfar();
        }

        protected override PredefinicaoLancamentoFinanceiroDto Projetar(PredefinicaoLancamentoFinanceiro objeto)
        {
            return objeto.ProjectedAsDto();
        }

        protected override IEnumerable<PredefinicaoLancamentoFinanceiroDto> Projetar(IEnumerable<PredefinicaoLancamentoFinanceiro> lista)
        {
            return lista.ProjectedAsCollectionDto();
        }

        public async Task<PredefinicaoLancamentoFinanceiroDto> ObterDto()
        {
            return await PreencherDto(new PredefinicaoLancamentoFinanceiroDto());
        }

        /// <summary>
        /// Fills the two option lists on the same DTO instance it receives and returns that
        /// instance.
        /// </summary>
        public async Task<PredefinicaoLancamentoFinanceiroDto> PreencherDto(PredefinicaoLancamentoFinanceiroDto dto)
        {
            // Null DTOs are rejected, and so is the null-object subtype
            // PredefinicaoLancamentoFinanceiroDtoNull.
            AssertionConcern.AssertArgumentNotNull(dto, nameof(PredefinicaoLancamentoFinanceiroDto));

            AssertionConcern.AssertArgumentFalse(dto is PredefinicaoLancamentoFinanceiroDtoNull, string.Format(Messages.exception_Invalido, nameof(PredefinicaoLancamentoFinanceiroDto)));

            //Plano de Contas
            var listaPlanosConta = await _planoContaRepositoryTreeRead.FindAsync(
                specification: EntitySpecification<PlanoConta>.Ativo()
            );

            // The repository query already requests active accounts. The results of Obter are
            // still filtered on Ativo, so any inactive items it yields are dropped.
            dto.PlanosConta =
                listaPlanosConta.SelectMany(planoConta => planoConta.Obter())
                    .Where(x => x.Ativo)
                    .ProjectedAsCollectionDto();

            //Centro de Custo
            var listaCentroCusto = await _centroCustoRepositoryTreeRead.FindAsync(
                specification: EntitySpecification<CentroCusto>.Ativo()
            );

            // Applies the same active-only fetch, flatten and filter to cost centers.
            dto.CentrosCusto=
                listaCentroCusto.SelectMany(centroCusto => centroCusto.Obter())
                    .Where(x => x.Ativo)
                    .ProjectedAsCollectionDto();

            // Hands back the same dto through a started task, so callers receive the filled
            // instance.
            var item = await Task.Factory.StartNew(() => dto);

            return item;
        }

        public  PredefinicaoLancamentoFinanceiroDto ObterPredefinicaoLancamentoFinanceiro(string referencia)
        {
            // The reference string is parsed with TryParseReferencia into the key that GetById
            // uses, and the loaded entity is projected to a DTO.
            return _repositoryRead.GetById(referencia.TryParseReferencia()).ProjectedAsDto();
        }

    }
}
