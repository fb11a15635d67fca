/*
 * Forwards each WCF operation to IMovimentacaoEntradaAppService and returns its result unchanged,
 * adding the injected caller identity wherever the target accepts one. Most operations carry no
 * Permissao attribute; only ObterDanfeParaImpressaoAsync and ObterSugestaoCompra demand Modulo 41,
 * Direito 1. The identity's position in the argument list varies between methods, so each call
 * must match its app-service signature. Some calls also fix arguments the client cannot choose.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Entradas.SugestaoCompra;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Services.EntradasModulo
{
    [ApplicationErrorHandler]
    [NoProtected]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class MovimentacaoEntradaModuleService : IMovimentacaoEntradaModuleService
    {
        private readonly IMovimentacaoEntradaAppService _movimentacaoEntradaAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public MovimentacaoEntradaModuleService(IMovimentacaoEntradaAppService movimentacaoEntradaAppService, IUsuarioIdentity usuarioIdentity)
        {
            _movimentacaoEntradaAppService = movimentacaoEntradaAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Takes no input; the starting MovimentacaoBaseDto comes entirely from the app service,
        /// given the caller identity.
        /// </summary>
        public async Task<MovimentacaoBaseDto> ObterDtoAsync()
        {
            return await _movimentacaoEntradaAppService.ObterDto(_usuarioIdentity);
        }

        /// <summary>
        /// Identity goes first and the edited DTO second here.
        /// </summary>
        public async Task<MovimentacaoBaseDto> AtualizarDtoAsync(MovimentacaoBaseDto dto)
        {
            return await _movimentacaoEntradaAppService.AtualizarDto(_usuarioIdentity, dto);
        }

        /// <summary>
        /// Here the item goes first and the identity last, the reverse of AtualizarDtoAsync above.
        /// </summary>
        public async Task<ItemDto> CriarItemMovimentacao(ItemDto itemDto)
        {
            return await _movimentacaoEntradaAppService.CriarItemMovimentacao(itemDto, _usuarioIdentity);
        }

        /// <summary>
        /// Both searches take the same PesquisaDto and identity but reach different app-service
        /// methods; this one calls PesquisarAvancadaMovimentacaoAsync.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAvancadoAsync(PesquisaDto pesquisaDto)
        {
            return await _movimentacaoEntradaAppService.PesquisarAvancadaMovimentacaoAsync(pesquisaDto, _usuarioIdentity);
        }

        public async Task<PaginaEntityDto> PesquisarMovimentacaoAsync(PesquisaDto pesquisaDto)
        {
            return await _movimentacaoEntradaAppService.PesquisarMovimentacaoAsync(pesquisaDto, _usuarioIdentity);
        }

        /// <summary>
        /// The trailing false is fixed in this layer, and the ids array is forwarded exactly as
        /// received.
        /// </summary>
        public async Task<MovimentacaoDto> ImportarMovimentacoesParaDto(MovimentacaoDto dto, string[] idsMovimentacoes)
        {
            return await _movimentacaoEntradaAppService.ImportarMovimentacoesParaDto(dto, idsMovimentacoes, _usuarioIdentity, false);
        }

        public async Task<MovimentacaoBaseDto> AdicionarHistoricoAsync(HistoricoDto historicoDto)
        {
            return await _movimentacaoEntradaAppService.AdicionarHistorico(historicoDto, _usuarioIdentity);
        }

        /// <summary>
        /// string.Empty fills an app-service parameter this operation does not expose, and the
        /// identity goes fifth, just before tipoMovimentacao.
        /// </summary>
        public Task<IEnumerable<string>> ObterMovimentacoesConferenciaEstoque(IEnumerable<Tuple<string, EstoqueDto>> produtos, string cfopReferencia, TipoPrecoTransferencia tipoPrecoTransferencia, TipoMovimentacao tipoMovimentacao)
        {
            return _movimentacaoEntradaAppService.ObterMovimentacoesConferenciaEstoque(produtos, cfopReferencia, tipoPrecoTransferencia, string.Empty, _usuarioIdentity, tipoMovimentacao);
        }
        /// <summary>
        /// Same inputs as the operation above, but the identity goes third and a single
        /// MovimentacaoDto comes back instead of strings.
        /// </summary>
        public Task<MovimentacaoDto> ObterMovimentacaoConferenciaEstoque(IEnumerable<Tuple<string, EstoqueDto>> produtos, string cfopReferencia, TipoPrecoTransferencia tipoPrecoTransferencia, TipoMovimentacao tipoMovimentacao)
        {
            return _movimentacaoEntradaAppService.ObterMovimentacaoConferenciaEstoque(produtos, cfopReferencia, _usuarioIdentity, tipoPrecoTransferencia, tipoMovimentacao);
        }

        /// <summary>
        /// The source id and target TipoMovimentacao are forwarded with the identity; the service's
        /// MovimentacaoBaseDto is returned.
        /// </summary>
        public async Task<MovimentacaoBaseDto> DuplicarMovimentacao(string idMovimentacao, TipoMovimentacao tipoMovimentacaoDestino)
        {
            return await _movimentacaoEntradaAppService.DuplicarMovimentacao(idMovimentacao, tipoMovimentacaoDestino, _usuarioIdentity);
        }

        /// <summary>
        /// This lookup and the next two pass only the id, without the caller identity, and differ
        /// in the DTO shape returned.
        /// </summary>
        public async Task<MovimentacaoGestaoEmpresarialDto> ObterMovimentacaoGestaoEmpresarial(string idMovimentacao)
        {
            return await _movimentacaoEntradaAppService.ObterMovimentacaoGestaoEmpresarial(idMovimentacao);
        }

        public async Task<MovimentacaoDto> ObterMovimentacao(string idMovimentacao)
        {
            return await _movimentacaoEntradaAppService.ObterMovimentacao(idMovimentacao);
        }

        public async Task<MovimentacaoBaseDto> ObterMovimentacaoBase(string idMovimentacao)
        {
            return await _movimentacaoEntradaAppService.ObterMovimentacaoBase(idMovimentacao);
        }

        /// <summary>
        /// Synchronous, unlike most operations here; the string result of the app service is
        /// returned as is.
        /// </summary>
        public string ConfirmarOperacaoDownloadXml(string chaveAcesso)
        {
            return _movimentacaoEntradaAppService.ConfirmarOperacaoDownloadXml(chaveAcesso, _usuarioIdentity);
        }
        [Permissao(SecurityAction.Demand, Modulo = 41, Direito = 1)]
        public async Task<ImpressaoDFeDto> ObterDanfeParaImpressaoAsync(string idSequencial)
        {
            return await _movimentacaoEntradaAppService.ObterDanfeParaImpressao(idSequencial, _usuarioIdentity);
        }
        
        /// <summary>
        /// All ten filter values reach the app service unchanged and in order, followed by the
        /// identity; no range checks on these integers or dates happen in this layer.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 41, Direito = 1)]
        public async Task<IEnumerable<SugestaoCompraDto>> ObterSugestaoCompra(DateTime dataInicial, DateTime dataFinal, int estoqueSeguranca, int frequenciaCompra, int diasFrete, string produtoReferencia, string marcaReferencia, string subGrupoReferencia, string localizacaoReferencia, CodigoDescricaoDto mostrarProdutos)
        {
            return await _movimentacaoEntradaAppService.ObterSugestaoCompra(dataInicial, dataFinal, estoqueSeguranca, frequenciaCompra, diasFrete, produtoReferencia, marcaReferencia, subGrupoReferencia, localizacaoReferencia, mostrarProdutos, _usuarioIdentity);
        }

        /// <summary>
        /// Forwards the whole dto with the identity and returns the service's MovimentacaoDto to
        /// the client.
        /// </summary>
        public  async Task<MovimentacaoDto> AlterarSituacao(MovimentacaoDto dto)
        {
            return await _movimentacaoEntradaAppService.AlterarSituacao(dto, _usuarioIdentity);
        }
    }
}
