/*
 * Exposes Scanntech promotions over WCF as a thin layer over the application service, passing the
 * caller's injected identity along on most calls so the application layer receives who is acting.
 * With PerCall instancing a new instance serves each request, so both fields belong to that
 * request only. Adds, updates and searches await the application service, while the single-record
 * and report lookups are wrapped in Task.Factory.StartNew, which runs the synchronous call on a
 * thread-pool task and surfaces any exception through the returned Task. Most operations declare a
 * Permissao Demand for the PromocaoScanntech module, but ObterPromocoesScanntech and
 * RemoverPromocoesScanntech declare none.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.PromocoesScanntech;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using SI = System.Security.Permissions.SecurityAction;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(
    InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class PromocaoScanntechModuleService : IPromocaoScanntechModuleService
    {
        private readonly IPromocaoScanntechAppService _promocaoScanntechAppService;
        /// <summary>
        /// Identity of the current caller, passed as an argument to every application call here
        /// except RemoverPromocoesScanntech.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// The only constructor takes parameters, so WCF's default activation, which needs a
        /// parameterless one, cannot create this class; instances have to be built by something
        /// that supplies both dependencies.
        /// </summary>
        public PromocaoScanntechModuleService(IPromocaoScanntechAppService promocaoScanntechAppService, IUsuarioIdentity usuarioIdentity)
        {
            _promocaoScanntechAppService = promocaoScanntechAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        [Permissao(SI.Demand, Modulo = (short)Modulos.PromocaoScanntech, Direito = (short)TipoPermissaoEnum.Adicionar)]
        public async Task<PromocaoScanntechDto> AdicionarAsync(PromocaoScanntechDto promocaoScanntechDto)
        {
            return await _promocaoScanntechAppService.Adicionar(promocaoScanntechDto, _usuarioIdentity);
        }

        [Permissao(SI.Demand, Modulo = (short)Modulos.PromocaoScanntech, Direito = (short)TipoPermissaoEnum.Atualizar)]
        public async Task<PromocaoScanntechDto> AtualizarAsync(PromocaoScanntechDto promocaoScanntechDto)
        {
            return await _promocaoScanntechAppService.Atualizar(promocaoScanntechDto, _usuarioIdentity);
        }

        [Permissao(SI.Demand, Modulo = (short)Modulos.PromocaoScanntech, Direito = (short)TipoPermissaoEnum.Consultar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _promocaoScanntechAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(SI.Demand, Modulo = (short)Modulos.PromocaoScanntech, Direito = (short)TipoPermissaoEnum.Consultar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _promocaoScanntechAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        /// <summary>
        /// Unlike AtualizarAsync, this calls AtualizarDto and passes the identity first, then the
        /// DTO.
        /// </summary>
        [Permissao(SI.Demand, Modulo = (short)Modulos.PromocaoScanntech, Direito = (short)TipoPermissaoEnum.Atualizar)]
        public async Task<PromocaoScanntechDto> AtualizarDtoAsync(PromocaoScanntechDto dto)
        {
            return await _promocaoScanntechAppService.AtualizarDto(_usuarioIdentity, dto);
        }

        /// <summary>
        /// The lookup runs inside a StartNew task; its result becomes the task's result, and an
        /// exception thrown by the lookup faults the task instead of escaping this method.
        /// </summary>
        [Permissao(SI.Demand, Modulo = (short)Modulos.PromocaoScanntech, Direito = (short)TipoPermissaoEnum.Visualizar)]
        public Task<PromocaoScanntechDto> ObterPromocaoScanntech(string promocaoScanntechReferencia)
        {
            return Task.Factory.StartNew(() => _promocaoScanntechAppService.ObterPromocaoScanntech(promocaoScanntechReferencia, _usuarioIdentity));
        }

        /// <summary>
        /// Awaits a call that takes only the identity and yields no value; no Permissao attribute
        /// is declared on this operation.
        /// </summary>
        public async Task ObterPromocoesScanntech()
        {
            await _promocaoScanntechAppService.ObterPromocoesScanntech(_usuarioIdentity);
        }


        /// <summary>
        /// Sold-item report for the dataInicial to dataFinal range, filtered by promotion id;
        /// consolidado is forwarded unchanged for the application service to interpret.
        /// </summary>
        [Permissao(SI.Demand, Modulo = (short)Modulos.PromocaoScanntech, Direito = (short)TipoPermissaoEnum.Visualizar)]
        public Task<IEnumerable<ItemPromocaoScanntechRelatorioDto>> ObterItensVendidosComPromocaoScanntech(DateTime dataInicial, DateTime dataFinal, bool consolidado, string idPromocaoScanntech)
        {
            return Task.Factory.StartNew(() => _promocaoScanntechAppService.ObterItensVendidosComPromocaoScanntech(dataInicial, dataFinal, consolidado, idPromocaoScanntech, _usuarioIdentity));
        }

        /// <summary>
        /// Same report shape as the method above, but filtered by product reference instead of
        /// promotion id.
        /// </summary>
        [Permissao(SI.Demand, Modulo = (short)Modulos.PromocaoScanntech, Direito = (short)TipoPermissaoEnum.Visualizar)]
        public Task<IEnumerable<ItemPromocaoScanntechRelatorioDto>> ObterItensVendidosComPromocaoScanntechPorProduto(DateTime dataInicial, DateTime dataFinal, bool consolidado, string produtoServicoReferencia)
        {
            return Task.Factory.StartNew(() => _promocaoScanntechAppService.ObterItensVendidosComPromocaoScanntechPorProduto(dataInicial, dataFinal, consolidado, produtoServicoReferencia, _usuarioIdentity));
        }

        [Permissao(SI.Demand, Modulo = (short)Modulos.PromocaoScanntech, Direito = (short)TipoPermissaoEnum.Visualizar)]
        public Task<IEnumerable<PromocaoScanntechRelatorioDto>> ObterMovimentacoesSincronizadas(DateTime dataInicial, DateTime dataFinal)
        {
            return Task.Factory.StartNew(() => _promocaoScanntechAppService.ObterMovimentacoesSincronizadas(dataInicial, dataFinal, _usuarioIdentity));
        }

        /// <summary>
        /// Returns the application task directly without awaiting it, passes no identity, and
        /// declares no Permissao attribute.
        /// </summary>
        public Task RemoverPromocoesScanntech()
        {         
            return _promocaoScanntechAppService.RemoverPromocoesScanntech();
        }
    }
}
