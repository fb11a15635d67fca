/*
 * Builds the direct-cost report. It picks an active or inactive filter scoped to the caller's
 * company, narrows that filter to an inclusion-date range, reads the matching costs asynchronously
 * from the read repository and projects them to DTOs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.IndustriasProjection.Custos;
using MelriRa.Application.Main.Dto.Industrias.Custos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Custos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class CustoDiretoRelatorioAppService : ICustoDiretoRelatorioAppService
    {
        private readonly IRepositoryRead<Custo> _repositoryRead;

        public CustoDiretoRelatorioAppService(IRepositoryRead<Custo> repositoryRead)
        {
            _repositoryRead = repositoryRead;
        }

        public async Task<IEnumerable<CustoDto>> ObterCustos(DateTime dataInicial, DateTime dataFinal, bool ativo, IUsuarioIdentity usuarioIdentity)
        {
            // The ativo flag chooses one of two company-scoped filters, so one call returns either
            // active or inactive costs, never both.
            ISpecification<Custo> specification = ativo ? EntityEmpresaSpecification<Custo>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa) : EntityEmpresaSpecification<Custo>.InativoPorEmpresa(usuarioIdentity.IdEmpresa);
            // The date filter wraps the company filter, so both conditions apply.
            specification = CustoSpecification.PorDataInclusao(specification, dataInicial, dataFinal);

            var custos = await _repositoryRead.FindAsync(specification);

            return CustoProjection.ProjectedAsCollectionDto(custos);
        }
    }
}
