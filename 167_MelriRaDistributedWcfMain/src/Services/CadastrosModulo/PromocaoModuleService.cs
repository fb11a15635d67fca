/*
 * Publishes promotion operations over WCF, delegating each one to the promotion application
 * service under module 28 permissions. The user identity injected alongside it is passed to the
 * writes, the price calculation, the DTO refreshes and the promotion lookup. The active and
 * inactive searches and the period lookup go without it. Most operations await the asynchronous
 * app service, while the two lookups wrap synchronous app-service calls in tasks.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(
        InstanceContextMode = InstanceContextMode.PerCall,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class PromocaoModuleService : IPromocaoModuleService
    {
        private readonly IPromocaoAppService _promocaoAppService;
        /// <summary>
        /// Held for the life of one call's instance and handed to the app service; this class never
        /// reads it itself.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public PromocaoModuleService(IPromocaoAppService promocaoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _promocaoAppService = promocaoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = 28, Direito = 2)]
        // 1(Consultar), 2(Gravar), 3(Alterar) ou 4(Excluir)	
        public async Task<PromocaoDto> AdicionarAsync(PromocaoDto promocaoDto)
        {
            return await _promocaoAppService.Adicionar(promocaoDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 28, Direito = 3)]
        // 1(Consultar), 2(Gravar), 3(Alterar) ou 4(Excluir)	
        public async Task<PromocaoDto> AtualizarAsync(PromocaoDto promocaoDto)
        {
            return await _promocaoAppService.Atualizar(promocaoDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 28, Direito = 1)]
        // 1(Consultar), 2(Gravar), 3(Alterar) ou 4(Excluir)	
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _promocaoAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 28, Direito = 1)]
        // 1(Consultar), 2(Gravar), 3(Alterar) ou 4(Excluir)	
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _promocaoAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        /// <summary>
        /// Unlike the operations around it, this one declares no Permissao demand. The filter and
        /// the caller identity go to the app service, which returns the promotional items.
        /// </summary>
        public async Task<IEnumerable<ItemPromocaoDto>> CalcularPrecoPromocionalAsync(FiltroPromocaoDto filtroPromocaoDto)
        {
            return await _promocaoAppService.CalcularPrecoPromocional(filtroPromocaoDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 28, Direito = 3)]
        // 1(Consultar), 2(Gravar), 3(Alterar) ou 4(Excluir)	
        public async Task<PromocaoDto> AtualizarDtoAsync(PromocaoDto dto)
        {
            // Here the identity is the first argument, the reverse of the order used by the other
            // calls that take it.
            return await _promocaoAppService.AtualizarDto(_usuarioIdentity, dto);
        }

        /// <summary>
        /// This refresh demands only right 1 (Consultar), while AtualizarDtoAsync demands right 3
        /// (Alterar).
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 28, Direito = 1)]
        // 1(Consultar), 2(Gravar), 3(Alterar) ou 4(Excluir)	
        public async Task<PromocaoDto> AtualizarDtoComProdutoServicoAsync(PromocaoDto dto)
        {
            return await _promocaoAppService.AtualizarDtoComProdutoServico(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 28, Direito = 36)]
        public Task<PromocaoDto> ObterPromocao(string promocaoReferencia)
        {
            // The app service's ObterPromocao returns the DTO directly, since StartNew yields
            // Task<PromocaoDto>. StartNew runs that call as a task to fit the Task-returning
            // contract, and any exception it throws surfaces when the task is awaited.
            return Task.Factory.StartNew(() => _promocaoAppService.ObterPromocao(promocaoReferencia, _usuarioIdentity));
        }

        [Permissao(SecurityAction.Demand, Modulo = 28, Direito = 36)]
        public Task<PromocaoDto> ObterPeriodoPromocao(string promocaoReferencia)
        {
            // Same task wrapping as ObterPromocao, but only the reference is passed, without the
            // caller identity.
            return Task.Factory.StartNew(() => _promocaoAppService.ObterPeriodoPromocao(promocaoReferencia));
        }
    }
}
