/*
 * Exposes the IComposicaoAppService operations as WCF operations. Each method passes its arguments
 * to the application service and returns the result unchanged. Where the target signature accepts
 * it, the method also adds the caller identity injected through the constructor. With PerCall
 * instancing, WCF builds a new instance for each call, so both fields serve only that call.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.EntradasModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Entradas.Composicoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.EntradasModulo
{
    [ApplicationErrorHandler]
    [Protected]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ComposicaoModuleService : IComposicaoModuleService
    {
        /// <summary>
        /// Caller identity handed to every app-service call that accepts one; the two date-range
        /// queries below do not receive it.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IComposicaoAppService _composicaoAppService;

        public ComposicaoModuleService(IComposicaoAppService composicaoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _composicaoAppService = composicaoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Atualizar takes (dto, identity), whereas AtualizarDto below takes (identity, dto); keep
        /// each order when editing these calls.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 39, Direito = 3)]
        public async Task<ComposicaoMontagemDto> AtualizarAsync(ComposicaoMontagemDto dto)
        {
            return await _composicaoAppService.Atualizar(dto, _usuarioIdentity);
        }



        /// <summary>
        /// Paging values are shorts, so a client cannot send a page number or size above 32767.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 39, Direito = 1)]
        [ServiceKnownType(typeof(PaginaEntityDto))]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _composicaoAppService.PesquisarAtivos(_usuarioIdentity, informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 39, Direito = 3)]
        public async Task<ComposicaoMontagemDto> AtualizarDtoAsync(ComposicaoMontagemDto dto)
        {
            return await _composicaoAppService.AtualizarDto(_usuarioIdentity, dto);
        }

        /// <summary>
        /// This query and the next forward only their dates and reference; no identity is supplied
        /// from this layer.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 39, Direito = 3)]
        public async Task<HistoricoMontagemDesmontagemComposicaoDto> ObterMontagensDesmontagens(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia)
        {
            return await _composicaoAppService.ObterMontagensDesmontagens(dataInicial, dataFinal, produtoServicoEmpresaReferencia);
        }
        [Permissao(SecurityAction.Demand, Modulo = 39, Direito = 3)]
        public async Task<IEnumerable<ItemComponenteUtilizadoMontagemDto>> ObterComponentesUtilizadosPorPeriodo(DateTime dataInicial, DateTime dataFinal)
        {
            return await _composicaoAppService.ObterComponentesUtilizadosPorPeriodo(dataInicial, dataFinal);
        }
        /// <summary>
        /// Returns the app-service task without async/await; WCF awaits it, so an exception thrown
        /// before that task exists leaves this method directly.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 39, Direito = 3)]
        public Task<FormacaoPrecovendaDto> AtualizarPrecoCustoTodasComposicao()
        {
            return _composicaoAppService.AtualizarPrecoCustoTodasComposicao(_usuarioIdentity);
        }
    }
}
