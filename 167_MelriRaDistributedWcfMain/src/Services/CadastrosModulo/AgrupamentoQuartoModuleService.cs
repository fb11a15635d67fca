/*
 * Exposes AgrupamentoQuarto operations over WCF by forwarding each call to
 * IAgrupamentoQuartoAppService. Where the application method needs caller data, it adds the
 * caller's identity or that identity's IdEmpresa. Nothing is computed here, and results and
 * exceptions pass straight back to the caller. Searches, updates and inserts receive the whole
 * _usuarioIdentity. The lookups near the end receive only IdEmpresa. PreencherDto, ObterDto and
 * ObterAgrupamentosReferencia receive no caller data at all.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using Direitos = MelriRa.Infrastructure.Crosscutting.Constants.Direitos;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// PerCall gives every request its own instance, so the two readonly fields are never shared
    /// between requests even though ConcurrencyMode.Multiple is set.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class AgrupamentoQuartoModuleService: IAgrupamentoQuartoModuleService
    {
        /// <summary>
        /// Caller context; each method below passes either this whole object or only its IdEmpresa
        /// to the application service.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IAgrupamentoQuartoAppService _agrupamentoQuartoAppService;

        /// <summary>
        /// Stores both dependencies without null checks, so a null argument fails only later, in
        /// the first method that uses it.
        /// </summary>
        public AgrupamentoQuartoModuleService(IAgrupamentoQuartoAppService agrupamentoQuartoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _agrupamentoQuartoAppService = agrupamentoQuartoAppService;
            _usuarioIdentity = usuarioIdentity;
        }        

        /// <inheritdoc />
        [Permissao(SecurityAction.Demand, Modulo = (int)Direitos.Cadastros.AgrupamentoQuarto, Direito = (int)Direitos.Agrupamentoquarto.ConsultarE)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            // The identity goes first here, whereas Atualizar and Adicionar take it after the dto;
            // pagina and tamanho are not range-checked in this layer.
            return await _agrupamentoQuartoAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <inheritdoc />
        [Permissao(SecurityAction.Demand, Modulo = (int)Direitos.Cadastros.AgrupamentoQuarto, Direito = (int)Direitos.Agrupamentoquarto.Alterar)]
        public async Task<AgrupamentoQuartoDto> AtualizarAsync(AgrupamentoQuartoDto dto)
        {
            return await _agrupamentoQuartoAppService.Atualizar(dto, _usuarioIdentity);
        }

        /// <inheritdoc />
        [Permissao(SecurityAction.Demand, Modulo = (int)Direitos.Cadastros.AgrupamentoQuarto, Direito = (int)Direitos.Agrupamentoquarto.ConsultarE)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _agrupamentoQuartoAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <inheritdoc />
        [Permissao(SecurityAction.Demand, Modulo = (int)Direitos.Cadastros.AgrupamentoQuarto, Direito = (int)Direitos.Agrupamentoquarto.Incluir)]
        public async Task<AgrupamentoQuartoDto> AdicionarAsync(AgrupamentoQuartoDto dto)
        {
            return await _agrupamentoQuartoAppService.Adicionar(dto, _usuarioIdentity);
        }

        /// <inheritdoc />
        [Permissao(SecurityAction.Demand, Modulo = (int)Direitos.Cadastros.AgrupamentoQuarto, Direito = (int)Direitos.Agrupamentoquarto.ConsultarE)]
        public async Task<AgrupamentoQuartoDto> AtualizarDtoAsync(AgrupamentoQuartoDto dto)
        {
            // Tagged with the ConsultarE right rather than Alterar, and PreencherDto receives only
            // the dto, with no caller identity.
            return await _agrupamentoQuartoAppService.PreencherDto(dto);
        }

        /// <inheritdoc />
        [Permissao(SecurityAction.Demand, Modulo = (int)Direitos.Cadastros.AgrupamentoQuarto, Direito = (int)Direitos.Agrupamentoquarto.ConsultarE)]
        public async Task<AgrupamentoQuartoDto> ObterDtoAsync()
        {
            return await _agrupamentoQuartoAppService.ObterDto();
        }

        /// <summary>
        /// This method and the three after it carry no Permissao attribute; it is synchronous and
        /// returns the application service's sequence for the caller's company as is.
        /// </summary>
        public IEnumerable<AgrupamentoQuartoDto> ObterAgrupamentosAtivos()
        {
            return _agrupamentoQuartoAppService.ObterAgrupamentosAtivos(_usuarioIdentity.IdEmpresa);
        }

        public async Task<AgrupamentoQuartoDto> ObterAgrupamentoQuartoEspecifico(int numeroQuarto)
        {
            return await _agrupamentoQuartoAppService.ObterAgrupamentoQuartoEspecifico(_usuarioIdentity.IdEmpresa, numeroQuarto);
        }

        /// <summary>
        /// The only lookup that passes no IdEmpresa, so the result depends on referencia alone.
        /// </summary>
        public AgrupamentoQuartoDto ObterAgrupamentosReferencia(string referencia)
        {
            return  _agrupamentoQuartoAppService.ObterAgrupamentosReferencia(referencia);
        }

        public async Task<IEnumerable<AgrupamentoQuartoDto>> ObterAgrupamentosRelatorio(string agrupamentoReferencia)
        {
            return await _agrupamentoQuartoAppService.ObterAgrupamentosRelatorio(_usuarioIdentity.IdEmpresa, agrupamentoReferencia);
        }
    }
}
