/*
 * Exposes the GestaoContrato operations over WCF as a thin layer: each operation forwards its
 * arguments to the injected IGestaoContratoAppService and returns that result unchanged. Most
 * calls also pass the injected IUsuarioIdentity so the application layer receives the caller's
 * context; the attachment, template and by-id lookups pass only a reference string. Access is
 * declared per method with PermissaoAttribute demands on module 125, pairing reads with
 * Visualizar, creation and the parameterless DTO with Incluir, edits with Alterar, and
 * report-style queries with Direito.RelatorioGestaoContrato. Synchronous report queries are
 * wrapped in Task.Factory.StartNew so that those operations can still return tasks.
 */
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Security.Permissions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using System.ServiceModel;
using MelriRa.Distributed.Wcf.Main.Contracts;

namespace MelriRa.Distributed.Wcf.Main.Services.FinanceirosModulo
{
    /// <summary>
    /// PerCall gives every request its own instance, so the two fields below are never shared
    /// between calls and ConcurrencyMode.Multiple raises no locking concern for them.
    /// </summary>
    [ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Multiple,
    InstanceContextMode = InstanceContextMode.PerCall)]
    [ApplicationErrorHandler]
    [Protected]
    public class GestaoContratoModuleService : IGestaoContratoModuleService, IAdicionar<GestaoContratoDto>, IAtualizar<GestaoContratoDto>, IPesquisaAtivosInativosCustom, IReferenciaAdicionarService<GestaoContratoDto>, IReferenciaAtualizarService<GestaoContratoDto>, IPesquisaAvancadaService
    {
        /// <summary>
        /// Caller identity that is handed to most app-service calls; this class never inspects it
        /// itself.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IGestaoContratoAppService _gestaoContratoAppService;

        /// <summary>
        /// Both dependencies are stored without null checks, so a missing one only surfaces when an
        /// operation first uses it.
        /// </summary>
        public GestaoContratoModuleService(IGestaoContratoAppService gestaoContratoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _gestaoContratoAppService = gestaoContratoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Full update: forwards the DTO and identity and returns whatever DTO the app service
        /// produces.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 125, Direito = (short)DireitoAcao.Alterar)]
        public async Task<GestaoContratoDto> AtualizarAsync(GestaoContratoDto dto)
        {
            return await _gestaoContratoAppService.Atualizar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Active and inactive searches take the same PesquisaDto and Visualizar demand; only the
        /// app-service method differs, so the active/inactive split is decided there.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 125, Direito = (short)DireitoAcao.Visualizar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(PesquisaDto pesquisa)
        {
            return await _gestaoContratoAppService.PesquisarAtivos(pesquisa, _usuarioIdentity);
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 125, Direito = (short)DireitoAcao.Visualizar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(PesquisaDto pesquisa)
        {
            return await _gestaoContratoAppService.PesquisarInativos(pesquisa, _usuarioIdentity);
        }

        /// <summary>
        /// Advanced search uses the same input type and right as the active/inactive searches,
        /// differing only in the app-service method called.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 125, Direito = (short)DireitoAcao.Visualizar)]
        public async Task<PaginaEntityDto> PesquisarAvancadoAsync(PesquisaDto pesquisaDto)
        {
            return await _gestaoContratoAppService.PesquisarAvancado(pesquisaDto, _usuarioIdentity);
        }

        /// <summary>
        /// Insert requires Incluir and returns the DTO produced by the app service.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 125, Direito = (short)DireitoAcao.Incluir)]
        public async Task<GestaoContratoDto> AdicionarAsync(GestaoContratoDto dto)
        {
            return await _gestaoContratoAppService.Adicionar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Unlike AtualizarAsync, identity comes first in this call's argument order; the demand is
        /// Alterar as for a real update.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 125, Direito = (short)DireitoAcao.Alterar)]
        public async Task<GestaoContratoDto> AtualizarDtoAsync(GestaoContratoDto dto)
        {
            return await _gestaoContratoAppService.AtualizarDto(_usuarioIdentity, dto);
        }

        /// <summary>
        /// Takes no input and requires Incluir rather than Visualizar, so only users allowed to add
        /// can fetch this DTO.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 125, Direito = (short)DireitoAcao.Incluir)]
        public async Task<GestaoContratoDto> ObterDtoAsync()
        {
            return await _gestaoContratoAppService.ObterDto(_usuarioIdentity);
        }

        /// <summary>
        /// No identity is passed here, so the app service receives only the reference string to
        /// look up attachments.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 125, Direito = (short)DireitoAcao.Visualizar)]
        public async Task<IEnumerable<AnexoContratoDto>> ObterImagens(string contratoEmpresaReferencia)
        {
            return await _gestaoContratoAppService.ObterImagens(contratoEmpresaReferencia);
        }

        /// <summary>
        /// Same shape as ObterImagens but calls ObterArquivos; both return AnexoContratoDto
        /// sequences.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 125, Direito = (short)DireitoAcao.Visualizar)]
        public async Task<IEnumerable<AnexoContratoDto>> ObterArquivos(string contratoEmpresaReferencia)
        {
            return await _gestaoContratoAppService.ObterArquivos(contratoEmpresaReferencia);
        }

        /// <summary>
        /// Returns the template bytes exactly as the app service gives them, with no identity
        /// argument.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 125, Direito = (short)DireitoAcao.Visualizar)]
        public async Task<byte[]> ObterModeloContrato(string contratoReferencia)
        {
            return await _gestaoContratoAppService.ObterModeloContrato(contratoReferencia);
        }

        /// <summary>
        /// GerouFaturaFiscal, Cancelar and Renovar run synchronously and carry no method-level
        /// PermissaoAttribute, so only the class-level attributes precede the app-service call.
        /// </summary>
        public GestaoContratoDto GerouFaturaFiscal(RecebimentoDto parcelaCriada, string idContrato)
        {
            return _gestaoContratoAppService.GerouFaturaFiscal(parcelaCriada, idContrato, _usuarioIdentity);
        }

        public GestaoContratoDto Cancelar(GestaoContratoHistoricoDto contratoHistoricoDto)
        {
            return _gestaoContratoAppService.Cancelar(contratoHistoricoDto, _usuarioIdentity);
        }

        public GestaoContratoDto Renovar(GestaoContratoHistoricoDto contratoHistoricoDto)
        {
            return _gestaoContratoAppService.Renovar(contratoHistoricoDto, _usuarioIdentity);
        }

        /// <summary>
        /// Runs the synchronous query inside Task.Factory.StartNew on the current task scheduler;
        /// an exception thrown there faults the returned task instead of throwing at the call. Note
        /// that identity sits in the middle of the forwarded argument list.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 125, Direito = (short)Direito.RelatorioGestaoContrato)]
        public Task<IEnumerable<GestaoContratoRelatorioDto>> ObterListaContratos(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto tipoFaturamento, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, bool consolidado, string tipoContratoReferencia, string tecnicoReferencia)
        {
            return Task.Factory.StartNew(() => _gestaoContratoAppService.ObterListaContratos(pessoaReferencia, dataInicial, dataFinal, tipoFaturamento, tipoFiltroData, situacao, _usuarioIdentity, consolidado, tipoContratoReferencia, tecnicoReferencia));
        }

        /// <summary>
        /// Same StartNew wrapping; isFaturaFiscal is forwarded unchanged along with the identity.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 125, Direito = (short)Direito.RelatorioGestaoContrato)]
        public Task<IEnumerable<ContratoValidoDto>> ObterContratosValidos(bool isFaturaFiscal)
        {
            return Task.Factory.StartNew(() => _gestaoContratoAppService.ObterContratosValidos(isFaturaFiscal, _usuarioIdentity));
        }

        /// <summary>
        /// Filters by a day range given as plain ints; no range check is made here, so any bounds
        /// are enforced by the app service.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 125, Direito = (short)Direito.RelatorioGestaoContrato)]
        public Task<IEnumerable<GestaoContratoRelatorioDto>> ObterListaContratosPorVencimento(int diaInicialVencimento, int diaFinalVencimento, CodigoDescricaoDto tipoFaturamento, CodigoDescricaoDto situacao, bool consolidado, string tipoContratoReferencia)
        {
            return Task.Factory.StartNew(() => _gestaoContratoAppService.ObterListaContratosPorVencimento(diaInicialVencimento, diaFinalVencimento, tipoFaturamento, situacao, _usuarioIdentity, consolidado, tipoContratoReferencia));
        }

        [PermissaoAttribute(SecurityAction.Demand, Modulo = 125, Direito = (short)Direito.RelatorioGestaoContrato)]
        public Task<IEnumerable<GestaoContratoRelatorioDto>> ObterListaContratosSintetico(CodigoDescricaoDto tipoFiltroData, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto tipoFaturamento, CodigoDescricaoDto situacaoAtivosInativos, CodigoDescricaoDto situacao, bool consolidado, string tipoContratoReferencia)
        {
            return Task.Factory.StartNew(() => _gestaoContratoAppService.ObterListaContratosSintetico(tipoFiltroData, dataInicial, dataFinal, tipoFaturamento, tipoFiltroData, situacaoAtivosInativos, situacao, _usuarioIdentity, consolidado, tipoContratoReferencia));
        }

        /// <summary>
        /// Guarded by the report right rather than an action right, and returns the int
        /// synchronously.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 125, Direito = (short)Direito.RelatorioGestaoContrato)]
        public int ObterSequenciaContrato(ConfiguracaoDto configuracao)
        {
            return _gestaoContratoAppService.ObterSequenciaContrato(configuracao, _usuarioIdentity);
        }


        /// <summary>
        /// Totals use the same PesquisaDto input and Visualizar demand as the searches.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 125, Direito = (short)DireitoAcao.Visualizar)]
        public async Task<TotalContratoDto> ObterTotais(PesquisaDto pesquisaDto)
        {
            return await _gestaoContratoAppService.ObterTotais(pesquisaDto, _usuarioIdentity);
        }

        /// <summary>
        /// No PermissaoAttribute and no identity: the lookup depends only on contratoReferencia.
        /// </summary>
        public GestaoContratoDto ObterContratoPorId(string contratoReferencia)
        {
            return _gestaoContratoAppService.ObterContratoPorId(contratoReferencia);
        }

        /// <summary>
        /// Forwards both the number and a reference along with identity; how the reference affects
        /// the existence check is decided by the app service.
        /// </summary>
        [PermissaoAttribute(SecurityAction.Demand, Modulo = 125, Direito = (short)DireitoAcao.Visualizar)]
        public bool ExisteContratoComNumero(long numeroContrato, string contratoReferencia)
        {
           return _gestaoContratoAppService.ExisteContratoComNumero(numeroContrato, contratoReferencia, _usuarioIdentity);
        }
    }
}
