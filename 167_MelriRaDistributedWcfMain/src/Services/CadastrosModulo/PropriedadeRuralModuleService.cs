/*
 * Exposes rural properties over WCF, forwarding every operation to the injected application
 * service together with the caller's identity. PerCall instancing gives each request its own
 * instance, so the identity field never carries one caller's identity into another's request. Add,
 * update and the two searches declare a Permissao Demand for the PropriedadesRurais module;
 * ObterDtoAsync and AtualizarDtoAsync declare none and rely only on the class-level attributes.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.PropriedadesRurais;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using SI = System.Security.Permissions.SecurityAction;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(
    InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class PropriedadeRuralModuleService : IPropriedadeRuralModuleService
    {
        private readonly IPropriedadeRuralAppService _propriedadeRuralAppService;
        /// <summary>
        /// Passed to every application call in this class: in first position for the searches and
        /// DTO calls, and last for add and update.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public PropriedadeRuralModuleService(IPropriedadeRuralAppService propriedadeRuralAppService, IUsuarioIdentity usuarioIdentity)
        {
            _propriedadeRuralAppService = propriedadeRuralAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SI.Demand, Modulo = (short)Modulos.PropriedadesRurais, Direito = (short)TipoPermissaoEnum.Adicionar)]
        public async Task<PropriedadeRuralDto> AdicionarAsync(PropriedadeRuralDto propriedadeRuralDto)
        {
            return await _propriedadeRuralAppService.Adicionar(propriedadeRuralDto, _usuarioIdentity);
        }

        [Permissao(SI.Demand, Modulo = (short)Modulos.PropriedadesRurais, Direito = (short)TipoPermissaoEnum.Atualizar)]
        public async Task<PropriedadeRuralDto> AtualizarAsync(PropriedadeRuralDto propriedadeRuralDto)
        {
            return await _propriedadeRuralAppService.Atualizar(propriedadeRuralDto, _usuarioIdentity);
        }

        /// <summary>
        /// The identity goes ahead of the search text, page and size; page and size are short, so
        /// neither can exceed 32767.
        /// </summary>
        [Permissao(SI.Demand, Modulo = (short)Modulos.PropriedadesRurais, Direito = (short)TipoPermissaoEnum.Consultar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _propriedadeRuralAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [Permissao(SI.Demand, Modulo = (short)Modulos.PropriedadesRurais, Direito = (short)TipoPermissaoEnum.Consultar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _propriedadeRuralAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// Hands back the application service's task without awaiting it, so any fault reaches the
        /// caller through that same task.
        /// </summary>
        public Task<PropriedadeRuralDto> ObterDtoAsync()
        {
            return _propriedadeRuralAppService.ObterDto(_usuarioIdentity);
        }

        /// <summary>
        /// Uses AtualizarDto rather than Atualizar, with the identity ahead of the DTO, and
        /// declares no Permissao attribute.
        /// </summary>
        public async Task<PropriedadeRuralDto> AtualizarDtoAsync(PropriedadeRuralDto dto)
        {
            return await _propriedadeRuralAppService.AtualizarDto(_usuarioIdentity, dto);
        }
    }
}
