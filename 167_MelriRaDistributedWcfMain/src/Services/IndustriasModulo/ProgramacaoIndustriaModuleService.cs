/*
 * Exposes ProgramacaoIndustria operations as a WCF service, forwarding each call to an
 * IProgramacaoIndustriaAppService with the caller's identity or part of it. Concluir and
 * Inutilizar pass only the user name, and the timeline and order lookups pass only the company id.
 * Instancing, error handling and the Protected marker match the other module services. Most
 * methods demand module 103 with Direito 1, 2 or 3. Synchronous app-service calls are wrapped in
 * Task.Factory.StartNew, and the rest are awaited directly.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Security.Permissions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.IndustriasModulo
{
    /// <summary>
    /// A fresh instance per call keeps the injected fields private to a single request.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ProgramacaoIndustriaModuleService : IProgramacaoIndustriaModuleService, IAdicionar<ProgramacaoIndustriaDto>, IAtualizar<ProgramacaoIndustriaDto>, IReferenciaAdicionarService<ProgramacaoIndustriaDto>, IReferenciaAtualizarService<ProgramacaoIndustriaDto>
    {
        private readonly IProgramacaoIndustriaAppService _programacaoIndustriaAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public ProgramacaoIndustriaModuleService(IProgramacaoIndustriaAppService programacaoIndustriaAppService, IUsuarioIdentity usuarioIdentity)
        {
            _programacaoIndustriaAppService = programacaoIndustriaAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Direito 2 is demanded here and by ObterDtoAsync; the update, conclusion and
        /// inutilization methods demand 3, and the search, print and timeline lookups demand 1.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 103, Direito = 2)]
        public async Task<ProgramacaoIndustriaDto> AdicionarAsync(ProgramacaoIndustriaDto dto)
        {
            return await _programacaoIndustriaAppService.Adicionar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 103, Direito = 3)]
        public async Task<ProgramacaoIndustriaDto> AtualizarAsync(ProgramacaoIndustriaDto dto)
        {
            return await _programacaoIndustriaAppService.Atualizar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 103, Direito = 1)]
        public async Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisa)
        {
            return await _programacaoIndustriaAppService.Pesquisar(pesquisa, _usuarioIdentity);
        }

        /// <summary>
        /// Demands Direito 2, the same right as AdicionarAsync, not the 1 used by the lookups.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 103, Direito = 2)]
        public async Task<ProgramacaoIndustriaDto> ObterDtoAsync()
        {
            return await _programacaoIndustriaAppService.ObterDto(_usuarioIdentity);
        }

        /// <summary>
        /// AtualizarDto takes the identity first and the DTO second, the reverse of the order used
        /// by Atualizar.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 103, Direito = 3)]
        public async Task<ProgramacaoIndustriaDto> AtualizarDtoAsync(ProgramacaoIndustriaDto dto)
        {
            return await _programacaoIndustriaAppService.AtualizarDto(_usuarioIdentity, dto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 103, Direito = 1)]
        public async Task<ImpressoProgramacaoDto> ObterImpressoProgramacaoDto(string programacaoIndustriaId)
        {
            // The print DTO lookup is synchronous, so it is run through StartNew and awaited.
            return await Task.Factory.StartNew(() => _programacaoIndustriaAppService.ObterImpressoProgramacaoDto(programacaoIndustriaId));
        }

        [Permissao(SecurityAction.Demand, Modulo = 103, Direito = 1)]
        public async Task<IEnumerable<ImpressoProgramacaoDto>> ObterProgramacaoTimelineAsync()
        {
            // The timeline is scoped by the caller's IdEmpresa, and its result passes through
            // ToListEmptyWhenNull inside the same StartNew task before being awaited.
            return await Task.Factory.StartNew(() => _programacaoIndustriaAppService.ObterProgramacaoTimeline(_usuarioIdentity.IdEmpresa).ToListEmptyWhenNull());
        }

        [Permissao(SecurityAction.Demand, Modulo = 103, Direito = 3)]
        public async Task<ProgramacaoIndustriaDto> ConcluirAsync(string programacaoReferencia, string observacao)
        {
            // Conclusion passes only the reference, the observation and the user name, not the
            // full identity; InutilizarAsync below follows the same pattern.
            return await _programacaoIndustriaAppService.Concluir(programacaoReferencia, observacao, _usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// No Permissao demand here; the lookup is filtered by the caller's IdEmpresa and awaited
        /// directly because the app service returns a task.
        /// </summary>
        public async Task<ProgramacaoIndustriaDto> ObterPorOrdemProducaoId(string ordemProducaoId)
        {
            return await _programacaoIndustriaAppService.ObterPorOrdemProducaoId(ordemProducaoId, _usuarioIdentity.IdEmpresa);
        }

        [Permissao(SecurityAction.Demand, Modulo = 103, Direito = 3)]
        public async Task<ProgramacaoIndustriaDto> InutilizarAsync(string programacaoReferencia, string observacao)
        {
            return await _programacaoIndustriaAppService.Inutilizar(programacaoReferencia, observacao, _usuarioIdentity.NomeUsuario);
        }
    }
}
