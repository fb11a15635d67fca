/*
 * Exposes fuel-movement book operations as a WCF service by forwarding every call to the
 * application service and adding the caller's identity from the injected IUsuarioIdentity. The
 * search calls and AtualizarAsync pass the whole identity object, while the other calls pass only
 * its IdEmpresa. That means the company scope comes from the identity and not from anything the
 * client sends. The async methods await the application-service task, and the two existence checks
 * run synchronously. No state survives between calls apart from the two injected references.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
	/// <summary>
	/// PerCall gives each request its own instance, so the two fields are never shared between
	/// requests and Multiple concurrency has no shared instance state to guard here.
	/// </summary>
	[ServiceBehavior(
		InstanceContextMode = InstanceContextMode.PerCall,
		ConcurrencyMode = ConcurrencyMode.Multiple),
	ApplicationErrorHandler,
	Protected]
    public class LivroMovimentacaoCombustivelModuleService : ILivroMovimentacaoCombustivelModuleService
    {
        /// <summary>
        /// Target of every forwarded call in this class.
        /// </summary>
        private readonly ILivroMovimentacaoCombustivelAppService _livroMovimentacaoCombustivelAppService;
        /// <summary>
        /// Read on every call, either as the whole object or through IdEmpresa, so each request is
        /// scoped to the caller's company.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public LivroMovimentacaoCombustivelModuleService(ILivroMovimentacaoCombustivelAppService livroMovimentacaoCombustivelAppService,
                                                         IUsuarioIdentity usuarioIdentity)
        {
            _livroMovimentacaoCombustivelAppService = livroMovimentacaoCombustivelAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Search text and paging values go through unchanged, so paging arithmetic and any limits
        /// on pagina or tamanho are left to the application service.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _livroMovimentacaoCombustivelAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        public async Task<FolhaDto> AtualizarAsync(FolhaDto dto)
        {
            return await _livroMovimentacaoCombustivelAppService.Atualizar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// The company id passed is the caller's, taken from the identity rather than from the
        /// volume DTO.
        /// </summary>
        public async Task Gravar(VolumeDto volume)
        {
            await _livroMovimentacaoCombustivelAppService.Gravar(volume, _usuarioIdentity.IdEmpresa);
        }

        public async Task<VolumeDto> Obter(DateTime data)
        {
            return await _livroMovimentacaoCombustivelAppService.Obter(_usuarioIdentity.IdEmpresa, data);
        }

        public async Task<IEnumerable<FolhaDto>> GerarFolhas(VolumeDto volumeInicialDto)
        {
            return await _livroMovimentacaoCombustivelAppService.GerarFolhas(volumeInicialDto, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Synchronous, unlike most neighbours: the boolean is computed and returned on the request
        /// thread.
        /// </summary>
        public bool ExisteFolhaAnteriorComIntervaloMaiorQueUmDia(DateTime data)
        {
            return _livroMovimentacaoCombustivelAppService.ExisteFolhaAnteriorComIntervaloMaiorQueUmDia(data, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<FolhaDto>> ObterFolhas(DateTime data, string produtoServicoEmpresaReferencia)
        {
            return await _livroMovimentacaoCombustivelAppService.ObterFolhas(data, produtoServicoEmpresaReferencia, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// desativarPosteriores is forwarded as-is, so whether later sheets are deactivated too is
        /// decided by the application service.
        /// </summary>
        public async Task Desativar(DateTime data, bool desativarPosteriores)
        {
            await _livroMovimentacaoCombustivelAppService.Desativar(data, desativarPosteriores, _usuarioIdentity.IdEmpresa);
        }

        public bool ExisteFolhaPosterior(DateTime data)
        {
            return _livroMovimentacaoCombustivelAppService.ExisteFolhaPosterior(data, _usuarioIdentity.IdEmpresa);
        }

        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _livroMovimentacaoCombustivelAppService.PesquisarInativos(_usuarioIdentity, informacao, pagina, tamanho);
        }
    }
}
