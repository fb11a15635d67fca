/*
 * Exposes fuel-station supply ("abastecimento") operations as a WCF service by forwarding each
 * call to IPostoCombustivelAppService. Before forwarding, most methods add something from the
 * injected IUsuarioIdentity: the user name (NomeUsuario) for status changes and deletions, the
 * company id (IdEmpresa) for reports and stock records, both for the manual-entry methods, or the
 * whole identity object for search and price checks. Each request gets a fresh instance holding
 * its two injected dependencies. Results from the application layer are returned unchanged.
 */
using System.ServiceModel;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Domain.Main.Entities.Auxiliares.Movimentacoes;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Application.Main.Dto.Movimentacoes;
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo {
    /// <summary>
    /// PerCall creates a new service object for every request, so this object's fields are not
    /// reused from one call to the next, and ConcurrencyMode.Multiple has little effect because no
    /// instance serves more than one call.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class PostoCombustivelModuleService : IPostoCombustivelModuleService, IPesquisarAtivos {
        /// <summary>
        /// Every public method here delegates to this dependency exactly once.
        /// </summary>
        private readonly IPostoCombustivelAppService _postoCombustivelAppService;
        /// <summary>
        /// Read on every call rather than copied into fields, so each forwarded value reflects what
        /// the identity object holds at that moment.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public PostoCombustivelModuleService(IPostoCombustivelAppService postoCombustivelAppService, IUsuarioIdentity usuarioIdentity) {
            _postoCombustivelAppService = postoCombustivelAppService;
            _usuarioIdentity = usuarioIdentity;
        }
        /// <summary>
        /// Passes the list through unchanged and appends the current NomeUsuario as the last
        /// argument.
        /// </summary>
        public void AtualizarStatusAbastecimentosAfericao(IEnumerable<string> abastecimentos) {
            _postoCombustivelAppService.AtualizarStatusAbastecimentosAfericao(abastecimentos, _usuarioIdentity.NomeUsuario);
        }
        

        /// <summary>
        /// Forwards identificadorDocumento and numeroFabricacao together with the current user
        /// name.
        /// </summary>
        public void AtualizarStatusAbastecimentosCupomFiscal(TipoMovimentacao tipoMovimentacao, string identificadorDocumento, string numeroFabricacao) {
            _postoCombustivelAppService.AtualizarStatusAbastecimentosCupomFiscal(identificadorDocumento, numeroFabricacao, _usuarioIdentity.NomeUsuario);
        }

        public void AtualizarStatusAbastecimentosCancelado(IEnumerable<string> idsAbastecimentos) {
            _postoCombustivelAppService.AtualizarStatusAbastecimentosCancelado(idsAbastecimentos, _usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// Forwards coo, dataHora and numeroFabricacao alongside the ids; a null or empty id list
        /// is passed on as-is, so its handling is up to the application layer.
        /// </summary>
        public void AtualizarStatusAbastecimentosEmitidoCupomFiscal(IEnumerable<string> idsAbastecimentos, int coo, DateTime dataHora, string numeroFabricacao) {
            _postoCombustivelAppService.AtualizarStatusAbastecimentosEmitidoCupomFiscal(idsAbastecimentos, coo, dataHora, numeroFabricacao, _usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// Unlike the status updates around it, no user name or company id is attached here.
        /// </summary>
        public void AtualizarImpressoComprovanteAbastecimento(string idAbastecimento) {
            _postoCombustivelAppService.AtualizarImpressoComprovanteAbastecimento(idAbastecimento);
        }

        public void AtualizarStatusAbastecimentosEmitidoNotaFiscal(IEnumerable<string> idsAbastecimentos, long numeroNotaFiscal) {
            _postoCombustivelAppService.AtualizarStatusAbastecimentosEmitidoNotaFiscal(idsAbastecimentos, numeroNotaFiscal, _usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// Deletion also appends the current user name.
        /// </summary>
        public void ExcluirAbastecimento(IEnumerable<string> idsAbastecimentos) {
            _postoCombustivelAppService.ExcluirAbastecimento(idsAbastecimentos, _usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// No identity value is added; coo and numeroFabricacao alone select the result.
        /// </summary>
        public IEnumerable<AbastecimentoDto> ObterAbastecimentosPorCupomFiscal(int coo, string numeroFabricacao) {
            return _postoCombustivelAppService.ObterAbastecimentosPorCupomFiscal(coo, numeroFabricacao);
        }

        /// <summary>
        /// Scopes the report to the caller's company by passing IdEmpresa.
        /// </summary>
        public IEnumerable<string> ObterRelatorioEncerrantes() {
            return _postoCombustivelAppService.ObterRelatorioEncerrantes(_usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// The date bounds are passed through unchecked, so inclusivity and reversed ranges depend
        /// on the application layer.
        /// </summary>
        public IEnumerable<string> ObterRelatorioEncerrantesPorPeriodo(DateTime dataHoraInicial, DateTime dataHoraFinal) {
            return _postoCombustivelAppService.ObterRelatorioEncerrantesPorPeriodo(_usuarioIdentity.IdEmpresa, dataHoraInicial, dataHoraFinal);
        }

        /// <summary>
        /// Takes no client input; the caller's company id alone selects what is updated.
        /// </summary>
        public void AtualizarAbastecimentosVerificadoReducaoZ() {
            _postoCombustivelAppService.AtualizarAbastecimentosVerificadoReducaoZ(_usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// The automatic variant passes no user name, unlike the manual variant further down.
        /// </summary>
        public void AtualizarStatusAbastecimentoEmitidoCupomFiscalAutomatico(string idAbastecimento, int coo, DateTime dataHora, string numeroFabricacao) {
            _postoCombustivelAppService.AtualizarStatusAbastecimentoEmitidoCupomFiscalAutomatico(idAbastecimento, coo, dataHora, numeroFabricacao);
        }

        /// <summary>
        /// Returns the application layer's answer for the caller's company and the given date.
        /// </summary>
        public bool VerificarLancamentoEstoqueFisicoCombustivel(DateTime dataMovimento) {
            return _postoCombustivelAppService.VerificarLancamentoEstoqueFisicoCombustivel(_usuarioIdentity.IdEmpresa, dataMovimento);
        }

        /// <summary>
        /// Argument order is the DTO first and IdEmpresa second, the reverse of
        /// VerificarLancamentoEstoqueFisicoCombustivel.
        /// </summary>
        public void AdicionarDescontinuidadeEncerrante(DescontinuidadeEncerranteDto descontinuidadeEncerrante) {
            _postoCombustivelAppService.AdicionarDescontinuidadeEncerrante(descontinuidadeEncerrante, _usuarioIdentity.IdEmpresa);
        }

        public void AdicionarRegistroEstoqueFisicoCombustivel(DateTime dataMovimento) {
            _postoCombustivelAppService.AdicionarRegistroEstoqueFisicoCombustivel(dataMovimento, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// The manual-entry methods pass both IdEmpresa and NomeUsuario, and the returned DTO comes
        /// straight from the application layer.
        /// </summary>
        public AbastecimentoDto AdicionarAfericaoManual(string idBico, decimal volume, DateTime dataHoraPerdaComunicacao) {
            return _postoCombustivelAppService.AdicionarAfericaoManual(idBico, volume, dataHoraPerdaComunicacao, _usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// numeroNotaFiscal is an int here, while AtualizarStatusAbastecimentosEmitidoNotaFiscal
        /// takes a long; in the forwarded call it sits between IdEmpresa and NomeUsuario.
        /// </summary>
        public AbastecimentoDto AdicionarAbastecimentoNotaManual(string idBico, decimal volume, int numeroNotaFiscal) {
            return _postoCombustivelAppService.AdicionarAbastecimentoNotaManual(idBico, volume, _usuarioIdentity.IdEmpresa, numeroNotaFiscal, _usuarioIdentity.NomeUsuario);
        }

        public AbastecimentoDto AdicionarAbastecimentoCupomFiscalManual(string idBico, decimal volume) {
            return _postoCombustivelAppService.AdicionarAbastecimentoCupomFiscalManual(idBico, volume, _usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// Differs from the manual cupom method above only in the application method it calls.
        /// </summary>
        public AbastecimentoDto AdicionarAbastecimentoCupomFiscalAutomatico(string idBico, decimal volume) {
            return _postoCombustivelAppService.AdicionarAbastecimentoCupomFiscalAutomatico(idBico, volume, _usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario);
        }

        public void AtualizarStatusAbastecimentosEmitidoCupomFiscalManualmente(string idAbastecimento, int coo, DateTime dataEmissao, string numeroFabricacao) {
            _postoCombustivelAppService.AtualizarStatusAbastecimentosEmitidoCupomFiscalManualmente(idAbastecimento, coo, dataEmissao, numeroFabricacao, _usuarioIdentity.NomeUsuario);
        }

        public IEnumerable<AbastecimentoDto> VerificarVolumeRemanescente(DateTime data) {
            return _postoCombustivelAppService.VerificarVolumeRemanescente(_usuarioIdentity.IdEmpresa, data);
        }

        /// <summary>
        /// No identity value is added; the movement type and document identifier alone select the
        /// result.
        /// </summary>
        public IEnumerable<string> ObterAbastecimentosPorMovimentacao(TipoMovimentacao tipoMovimentacao, string identificadorDocumento) {
            return _postoCombustivelAppService.ObterAbastecimentosPorMovimentacao(tipoMovimentacao, identificadorDocumento);
        }


        /// <summary>
        /// Hands over the whole identity object rather than single fields; pagina and tamanho are
        /// shorts and are passed through unchecked.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho) {
            return await _postoCombustivelAppService.PesquisarAtivos( _usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// Awaits the application task, so a failure there surfaces as an exception from this
        /// method.
        /// </summary>
        public async Task<IEnumerable<AbastecimentoDto>> ObterAbastecimentosDto(IEnumerable<string> abastecimentosReferencia) {
            return await _postoCombustivelAppService.ObterAbastecimentosDto(abastecimentosReferencia);
        }

        public async Task<IEnumerable<AbastecimentoDto>> ObterAbastecimentosPorPeriodo(DateTime dataInicial, DateTime dataFinal) {
            return await _postoCombustivelAppService.ObterAbastecimentosPorPeriodo(dataInicial, dataFinal, _usuarioIdentity);
        }

        /// <summary>
        /// Synchronous, and like the search method it receives the full identity object.
        /// </summary>
        public bool VerificarAlteracaoPreco() {
            return _postoCombustivelAppService.VerificarAlteracaoPreco(_usuarioIdentity);
        }
    }
}
