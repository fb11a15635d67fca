/*
 * Exposes payment operations as a WCF service by forwarding each call to the injected
 * IPagamentoAppService, so the class holds no logic beyond routing and per-method Permissao
 * demands. Searches, totals, add, update, settle, reverse and renegotiate pass the caller's
 * IUsuarioIdentity along with the request; the other calls pass only their own arguments. Because
 * the behavior is PerCall, WCF builds a fresh instance for every request, so the two readonly
 * fields are never shared between calls. Several members reach the application service through
 * casts to narrower interfaces that the injected object must also implement.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.FinanceirosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class PagamentoModuleService : IPagamentoModuleService
    {
        private readonly IPagamentoAppService _pagamentoAppService;
        /// <summary>
        /// Caller identity, handed unchanged to the application service on searches and
        /// state-changing calls.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// The class has no parameterless constructor, so both dependencies come from whatever
        /// creates the instance; a null argument is stored as is and fails only when first used.
        /// </summary>
        public PagamentoModuleService(IPagamentoAppService pagamentoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _pagamentoAppService = pagamentoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        #region IPesquisaAtivosInativosCustom

        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 1)]//Consultar
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(PesquisaDto pesquisa)
        {
            // Active and inactive searches differ only in the application method called; both
            // return the PaginaEntityDto page the application service builds from the criteria and
            // identity.
            return await _pagamentoAppService.PesquisarAtivos(pesquisa, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 1)]//Consultar
        public async Task<PaginaEntityDto> PesquisarInativosAsync(PesquisaDto pesquisa)
        {
            return await _pagamentoAppService.PesquisarInativos(pesquisa, _usuarioIdentity);
        }
        #endregion

        #region IAtualizar
        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 3)] //Alterar
        public async Task<PagamentoDto> AtualizarAsync(PagamentoDto dto)
        {
            return await _pagamentoAppService.Atualizar(dto, _usuarioIdentity);
        }
        #endregion

        #region IAdicionar

        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 2)]//Incluir
        public async Task<PagamentoDto> AdicionarAsync(PagamentoDto dto)
        {
            return await _pagamentoAppService.Adicionar(dto, _usuarioIdentity);
        }
        #endregion



        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 8)]//Quitar
        public QuitadoDto Quitar(QuitacaoDto quitacaoDto)
        {
            // Settlement runs synchronously and returns the QuitadoDto the application service
            // produces from the QuitacaoDto.
            return _pagamentoAppService.Quitar(quitacaoDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 7)]//Estornar
        public void EstornarAsync(PagamentoDto pagamentoDto)
        {
            // Returns void, so the client gets no result back from the reversal.
            _pagamentoAppService.Estornar(pagamentoDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 1)]//Consultar
        public async Task<IEnumerable<HistoricoParcelaDto>> ObterHistoricosParcelaPessoaPorPeriodo(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            // No identity is passed here, so the application service sees only the person
            // reference and the two dates.
            return await _pagamentoAppService.ObterHistoricosParcelaPessoaPorPeriodo(pessoaReferencia, dataInicial, dataFinal);
        }

        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 1)]//Consultar
        public async Task<IEnumerable<HistoricoParcelaDto>> ObterHistoricosParcelaTipoSegmentacaoPorPeriodo(string tipoSegmentacaoReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            return await _pagamentoAppService.ObterHistoricosParcelaTipoSegmentacaoPorPeriodo(tipoSegmentacaoReferencia,
                dataInicial, dataFinal);
        }

        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 1)]//Consultar
        public IEnumerable<PagamentoRecebimentoDto> ObterPorId(params string[] ids)
        {
            // In direct C# calls, params lets ObterPorId() pass an empty array; the array is
            // forwarded exactly as received.
            return _pagamentoAppService.ObterPorId(ids);
        }

        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 1)]//Consultar
        public QuitacaoDto ObterQuitacaoDto()
        {
            // Takes no input and no identity; the QuitacaoDto the application service builds is
            // returned as is.
            return _pagamentoAppService.ObterQuitacaoDto();
        }

        #region IReferenciaAdicionarService
        /// <summary>
        /// Declared with no Permissao attribute; the cast throws InvalidCastException if the
        /// injected service does not implement IReferenciaAppService&lt;PagamentoDto&gt;.
        /// </summary>
        public async Task<PagamentoDto> ObterDtoAsync()
        {
            return await ((IReferenciaAppService<PagamentoDto>)_pagamentoAppService).ObterDto();
        }
        #endregion

        #region IReferenciaAtualizarService
        public async Task<PagamentoDto> AtualizarDtoAsync(PagamentoDto dto)
        {
            // Sends the dto to PreencherDto and returns that method's result; like ObterDtoAsync,
            // no per-method Permissao demand is declared.
            return await ((IReferenciaAtualizarAppService<PagamentoDto>)_pagamentoAppService).PreencherDto(dto);
        }
        #endregion

        #region IPesquisaAvancadaService

        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 1)]//Consultar
        public async Task<PaginaEntityDto> PesquisarAvancadoAsync(PesquisaDto pesquisaDto)
        {
            // The advanced search is reached only through IPesquisaAvancadaAppService, so this
            // cast must succeed for the call to run.
            return await ((IPesquisaAvancadaAppService)_pagamentoAppService).PesquisarAvancado(pesquisaDto, _usuarioIdentity);
        }

        #endregion

        #region IPagamentoRecebimentoTotalService
        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 1)]//Consultar
        public async Task<TotalDto> ObterTotaisAsync(PesquisaDto pesquisaDto)
        {
            return await _pagamentoAppService.ObterTotais(pesquisaDto, _usuarioIdentity);
        }
        #endregion

        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 1)]//Consultar
        public async Task<IEnumerable<AnexoPagamentoRecebimentoDto>> ObterImagens(string pagamentoReferencia)
        {
            // ObterImagens and ObterArquivos both return AnexoPagamentoRecebimentoDto sequences
            // for one payment reference; what separates them is decided by the application
            // service.
            return await _pagamentoAppService.ObterImagens(pagamentoReferencia);
        }

        #region IPagamentoRecebimentoQuitacaoService

        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 1)]//Consultar
        public async Task<IEnumerable<AnexoPagamentoRecebimentoDto>> ObterArquivos(string pagamentoReferencia)
        {
            return await _pagamentoAppService.ObterArquivos(pagamentoReferencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 3)]//Alterar
        public void SalvarAnexosLista(PagamentoRecebimentoDto dto)
        {
            // Guarded by the same right as AtualizarAsync, yet forwards only the dto, with no
            // identity.
            _pagamentoAppService.SalvarAnexosLista(dto);
        }
        #endregion

        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 1)]//Consultar
        public IEnumerable<PagamentoDto> ObterPendentes(string pessoaReferencia)
        {
            // Synchronous lookup by person reference; the application service's sequence is
            // returned unchanged.
            return _pagamentoAppService.ObterPendentes(pessoaReferencia);
        }
        [Permissao(SecurityAction.Demand, Modulo = 37, Direito = 3)]//Alterar
        public void RenegociarAsync(PagamentoDto recebimentoDto)
        {
            // Void like EstornarAsync, so no renegotiation result reaches the client.
            _pagamentoAppService.Renegociar(recebimentoDto, _usuarioIdentity);
        }
    }
}
