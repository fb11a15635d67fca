/*
 * Builds the indirect-cost report for the caller's company and adds an administrative salary total
 * to each entry. It reads active or inactive indirect costs, sorts them by reference date and
 * projects them to DTOs. It then fills each DTO's SalarioAdministrativo by summing the salaries of
 * the company's active administrative industry collaborators at that DTO's date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.IndustriasProjection.CustosIndiretos;
using MelriRa.Application.Main.Dto.Industrias.CustosIndiretos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.CustosIndiretos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class CustoIndiretoRelatorioAppService : ICustoIndiretoRelatorioAppService
    {
        private readonly IRepositoryRead<CustoIndireto> _repositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public CustoIndiretoRelatorioAppService(IRepositoryRead<CustoIndireto> repositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _repositoryRead = repositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        public async Task<IEnumerable<CustoIndiretoDto>> ObterCustosIndiretos(DateTime mesAnoInicial, DateTime mesAnoFinal, bool ativo, IUsuarioIdentity usuarioIdentity)
        {
            ISpecification<CustoIndireto> specification = ativo ? EntityEmpresaSpecification<CustoIndireto>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa) : EntityEmpresaSpecification<CustoIndireto>.InativoPorEmpresa(usuarioIdentity.IdEmpresa);

            // Collaborators are loaded once, through nested specifications for industry
            // collaborator, administrative, active and company, and reused for every DTO.
            var colaboradores = _pessoaRepositoryRead.Find(
                PessoaSpecifications.PorEmpresaReferencia(
                    PessoaSpecifications.PorAtivo(
                        PessoaSpecifications.PorColaboradorAdministrativo(PessoaSpecifications.PorColaboradorIndustria()))
                    , usuarioIdentity.IdEmpresa));

            var custoIndiretos = await _repositoryRead.FindAsync(specification);

            // Sorting before projection returns DTOs in ascending DataReferencia order, and
            // listing them keeps the salaries set below on the returned objects.
            var custoIndiretosDto = CustoIndiretoProjection.ProjectedAsCollectionDto(custoIndiretos.OrderBy(x => x.DataReferencia)).ToListEmptyWhenNull();

            foreach (var dto in custoIndiretosDto)
            {
                // Only Fisica entries count, each salary taken at this DTO's date, e.g. salaries
                // of 3000 and 2000 give 5000.
                dto.SalarioAdministrativo = colaboradores.OfType<Fisica>().Sum(x => x.ColaboradorIndustria.ObterSalario(dto.DataReferencia));
            }

            return custoIndiretosDto;
        }
    }
}
