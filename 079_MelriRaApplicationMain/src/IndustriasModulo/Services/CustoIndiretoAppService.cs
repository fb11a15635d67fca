/*
 * Serves CustoIndireto records on top of CrudEmpresaAppService and allows at most one active
 * record per company and DataReferencia. Adicionar and Atualizar each run that check with composed
 * specifications before delegating to the base implementation. The class also builds the form DTO,
 * which holds the active IncidenciaCustoIndireto list and SalarioAdministrativo.
 * SalarioAdministrativo sums, for the DTO's reference date, the salaries of the people selected by
 * a chain of PessoaSpecifications. ObterDto is simply AtualizarDto applied to a fresh DTO.
 */
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Core.Projections.IndustriasProjection.CustosIndiretos;
using MelriRa.Application.Core.Projections.IndustriasProjection.IncidenciasCustoIndiretos;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto.Industrias.CustosIndiretos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.CustosIndiretos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.IncidenciasCustoIndireto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;

namespace MelriRa.Application.Main.IndustriasModulo.Services
{
    public class CustoIndiretoAppService : CrudEmpresaAppService<CustoIndireto, CustoIndiretoDto>, ICustoIndiretoAppService
    {
        #region Variaveis
        /// <summary>
        /// Source of the incidence list attached to every DTO built by AtualizarDto.
        /// </summary>
        private readonly IRepositoryRead<IncidenciaCustoIndireto> _incidenciaRepositoryRead;
        /// <summary>
        /// Used only to select the people whose salaries make up SalarioAdministrativo.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        #endregion

        public CustoIndiretoAppService(
            IRepositoryRead<CustoIndireto> repositoryRead,
            IRepositoryWrite<CustoIndireto> repositoryWrite,
            IRepositoryRead<IncidenciaCustoIndireto> incidenciaRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead)
            : base(repositoryRead, repositoryWrite)
        {
            _incidenciaRepositoryRead = incidenciaRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        protected override CustoIndireto Morfar(CustoIndiretoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return CustoIndiretoProjection.Morfar(dto, usuarioIdentity.IdEmpresa);
        }

        protected override CustoIndiretoDto Projetar(CustoIndireto internacao)
        {
            return CustoIndiretoProjection.ProjectedAsDto(internacao);
        }

        protected override IEnumerable<CustoIndiretoDto> Projetar(IEnumerable<CustoIndireto> lista)
        {
            return CustoIndiretoProjection.ProjectedAsCollectionDto(lista);
        }

        public override Task<CustoIndiretoDto> Adicionar(CustoIndiretoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // Checks for any active record of the caller's company whose DataReferencia matches
            // according to PorDataReferencia. Find is synchronous, so this query finishes before
            // any task exists.
            var anoMesExiste = RepositoryRead.Find(
                        CustoIndiretoSpecification.PorDataReferencia(
                            EntityEmpresaSpecification<CustoIndireto>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                            dto.DataReferencia)).Any();

            if (anoMesExiste)
            {
                // The method is not async, so this exception is raised when the method is called
                // rather than stored in the returned task, and callers hit it before they can
                // await anything.
                throw new Exception("Já existe custo indireto para o mês e ano de referência.");
            }

            return base.Adicionar(dto, usuarioIdentity);
        }

        public override Task<CustoIndiretoDto> Atualizar(CustoIndiretoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The check runs only for active DTOs, so an inactive record can share a reference
            // date. PorIdDiferente excludes the record being edited, so it never clashes with
            // itself. Example: saving record 7 with its own date passes, but throws if another
            // active record, say 9, has that date.
            if (dto.Ativo && RepositoryRead.Find(
                        CustoIndiretoSpecification.PorIdDiferente(
                            CustoIndiretoSpecification.PorDataReferencia(
                                EntityEmpresaSpecification<CustoIndireto>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                                dto.DataReferencia),
                            dto.Id)).Any())
            {
                throw new Exception("Já existe custo indireto para o mês e ano de referência.");
            }

            return base.Atualizar(dto, usuarioIdentity);
        }

        public async Task<CustoIndiretoDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            // The fresh DTO's DataReferencia is whatever CustoIndiretoDto defaults to, and the
            // salary sum is computed for that value.
            return await AtualizarDto(usuarioIdentity, new CustoIndiretoDto());
        }

        public async Task<CustoIndiretoDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, CustoIndiretoDto dto)
        {
            // The nested specifications filter people by company reference, active state and
            // colaborador type. This query is synchronous, while the incidence lookup below is
            // awaited.
            var colaboradores =
                _pessoaRepositoryRead.Find(PessoaSpecifications.PorEmpresaReferencia(
                    PessoaSpecifications.PorAtivo(PessoaSpecifications.PorColaboradorAdministrativo(PessoaSpecifications.PorColaboradorIndustria())),
                    usuarioIdentity.IdEmpresa));

            var incidenciasCustoIndireto = await _incidenciaRepositoryRead.FindAsync(EntitySpecification<IncidenciaCustoIndireto>.Ativo());

            // Replaces any incidence list the DTO carried; the DTO's other fields except
            // SalarioAdministrativo are kept.
            dto.IncidenciasCustoIndireto = IncidenciaCustoIndiretoProjection.ProjectedAsCollectionDto(incidenciasCustoIndireto);

            // OfType<Fisica> drops any selected person that is not a Fisica, and each remaining
            // one contributes its salary for the DTO's DataReferencia. With no matches the sum is
            // zero. Example: two Fisica colaboradores earning 2000 and 3000 on that date give
            // 5000.
            dto.SalarioAdministrativo = colaboradores.OfType<Fisica>().Sum(x => x.ColaboradorIndustria.ObterSalario(dto.DataReferencia));

            return dto;
        }
    }
}
