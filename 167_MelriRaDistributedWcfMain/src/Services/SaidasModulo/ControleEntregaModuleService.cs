/*
 * Exposes delivery-control operations as a WCF service. Each call is forwarded to
 * IControleEntregaAppService together with the caller's IUsuarioIdentity, which is injected
 * through the constructor. Every operation except VerificarMovimentacaoEmOutroControleDeEntrega
 * carries a Permissao demand on module 66. Updates and history or delivery-record additions share
 * one Direito value, plain additions use another, searches another, and the two period reports a
 * fourth. The class adds no logic of its own, so validation, persistence and results all come from
 * the application service.
 */
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Security.Permissions;

namespace MelriRa.Distributed.Wcf.Main.Services.SaidasModulo
{
    /// <summary>
    /// PerCall makes WCF build a fresh instance, with freshly injected fields, for every request,
    /// so the two readonly fields are never shared between calls.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ControleEntregaModuleService : IControleEntregaModuleService, IAtualizar<ControleEntregaDto>, IAdicionar<ControleEntregaDto>
    {
        private readonly IControleEntregaAppService _controleEntregaAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Both dependencies are stored as given, and the identity is handed to every
        /// application-service call made by this class.
        /// </summary>
        public ControleEntregaModuleService(IControleEntregaAppService controleEntregaAppService, IUsuarioIdentity usuarioIdentity)
        {
            _controleEntregaAppService = controleEntregaAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SecurityAction.Demand, Modulo = 66/*CONTROLE DE ENTREGA*/, Direito = 3)]
        public async Task<ControleEntregaDto> AtualizarAsync(ControleEntregaDto dto)
        {
            // Awaits and returns the updated dto from the application service; any exception from
            // that call propagates out of this method.
            return await _controleEntregaAppService.Atualizar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 66/*CONTROLE DE ENTREGA*/, Direito = 2)]
        public async Task<ControleEntregaDto> AdicionarAsync(ControleEntregaDto dto)
        {
            return await _controleEntregaAppService.Adicionar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 66/*CONTROLE DE ENTREGA*/, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAsync(PesquisaDto pesquisaDto)
        {
            return await _controleEntregaAppService.Pesquisar(pesquisaDto, _usuarioIdentity);
        }

        /// <summary>
        /// Adding a history entry demands the same Direito value as an update (3), not the value
        /// that AdicionarAsync demands (2).
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 66/*CONTROLE DE ENTREGA*/, Direito = 3)]
        public ControleEntregaDto AdicionarHistorico(ControleEntregaHistoricoDto dto)
        {
            return _controleEntregaAppService.AdicionarHistorico(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Adding a delivery record also demands Direito 3 and, like AdicionarHistorico, runs
        /// synchronously and returns the whole ControleEntregaDto.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 66/*CONTROLE DE ENTREGA*/, Direito = 3)]
        public ControleEntregaDto AdicionarRegistroEntrega(RegistroEntregaDto dto)
        { 
            return _controleEntregaAppService.AdicionarRegistroEntrega(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Has no Permissao demand of its own and returns the application-service task directly
        /// instead of awaiting it.
        /// </summary>
        public Task<string> VerificarMovimentacaoEmOutroControleDeEntrega(string movimentacaoId)
        {
            return _controleEntregaAppService.VerificarMovimentacaoEmOutroControleDeEntrega(movimentacaoId, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 66/*CONTROLE DE ENTREGA*/, Direito = 36)]
        public Task<IEnumerable<ControleEntregaDto>> ObterControlesEntregaPorPeriodo(DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacao)
        {
            // The application-service call is synchronous, so StartNew runs it on a thread-pool
            // task and the operation returns a Task at once; the lambda captures the arguments and
            // the identity field.
            return Task.Factory.StartNew(() => 
            {
                return _controleEntregaAppService.ObterControlesEntregaPorPeriodo(dataInicial, dataFinal, consolidado, situacao, _usuarioIdentity);
            });
        }

        [Permissao(SecurityAction.Demand, Modulo = 66/*CONTROLE DE ENTREGA*/, Direito = 36)]
        public Task<IEnumerable<ControleEntregaPorProdutoDto>> ObterControlesEntregaPorProduto(DateTime dataInicial, DateTime dataFinal, string produtoEmpresaReferencia)
        {
            // Same pattern as the period query: the synchronous lookup by date range and product
            // reference runs inside a StartNew task.
            return Task.Factory.StartNew(() =>
            {
                return _controleEntregaAppService.ObterControlesEntregaPorProduto(dataInicial, dataFinal, produtoEmpresaReferencia, _usuarioIdentity);
            });
        }

    }
}
