/*
 * Exposes receivables operations as a WCF service: searches, add and update, settlement, reversal,
 * renegotiation, installment activation and attachments. Each method forwards to the injected
 * receivables application service and returns its result unchanged. Many operations carry a
 * Permissao attribute naming the Recebiveis module and a right such as Consultar, Adicionar,
 * Atualizar, Pagar or Alterar. The add, update, settlement, reversal, renegotiation and activation
 * calls also pass the injected user identity, as does the advanced search. Most lookups pass only
 * their own arguments. The class holds no state beyond its two injected dependencies.
 */
using MelriRa.Application.Core.Contracts;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using System;
using MelriRa.Application.Main.Dto;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.CadastrosModulo;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using System.Security.Permissions;

namespace MelriRa.Distributed.Wcf.Main.Services.FinanceirosModulo
{
    /// <summary>
    /// Same PerCall instancing: each operation gets a new object, built through the constructor
    /// with its two dependencies.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class RecebimentoModuleService : IRecebimentoModuleService
    {
        /// <summary>
        /// Read-only after construction. The identity is never inspected here; it is only passed on
        /// to the application service.
        /// </summary>
        private readonly IRecebimentoAppService _recebimentoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;
        public RecebimentoModuleService(IRecebimentoAppService recebimentoAppService, IUsuarioIdentity usuarioIdentity)
        {
            _recebimentoAppService = recebimentoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// The active and inactive searches pass only the search object, without the user identity
        /// that the advanced search below includes.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulo.Recebiveis, Direito = Direito.Consultar)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(PesquisaDto pesquisa)
        {
            return await _recebimentoAppService.PesquisarAtivos(pesquisa);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.Recebiveis, Direito = Direito.Consultar)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(PesquisaDto pesquisa)
        {
            return await _recebimentoAppService.PesquisarInativos(pesquisa);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.Recebiveis, Direito = Direito.Consultar)]
        public async Task<PaginaEntityDto> PesquisarAvancadoAsync(PesquisaDto pesquisaDto)
        {
            return await _recebimentoAppService.PesquisarAvancado(pesquisaDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.Recebiveis, Direito = Direito.Adicionar)]
        public async Task<RecebimentoDto> AdicionarAsync(RecebimentoDto dto)
        {
            return await _recebimentoAppService.Adicionar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.Recebiveis, Direito = Direito.Atualizar)]
        public async Task<RecebimentoDto> AtualizarAsync(RecebimentoDto dto)
        {
            return await _recebimentoAppService.Atualizar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// Synchronous: the QuitadoDto comes straight from the application service's Quitar call,
        /// made with the current identity.
        /// </summary>
        public QuitadoDto Quitar(QuitacaoDto quitacaoDto)
        {
            return _recebimentoAppService.Quitar(quitacaoDto, _usuarioIdentity);
        }

        /// <summary>
        /// Passes only the person id string, with no identity. The decimal balance is returned
        /// exactly as the application service computes it.
        /// </summary>
        public decimal ObterSaldoDevedor(string pessoaId)
        {
            return _recebimentoAppService.ObterSaldoDevedor(pessoaId);
        }

        /// <summary>
        /// Makes exactly the same Quitar call as the method above, so point-of-sale settlement
        /// shares that path and also returns synchronously.
        /// </summary>
        public QuitadoDto QuitarPontoDeVendaAsync(QuitacaoDto quitacaoDto)
        {
            return _recebimentoAppService.Quitar(quitacaoDto, _usuarioIdentity);
        }

        /// <summary>
        /// Forwards the boleto settlement DTO to QuitarParcelaBoletoComArquivoRetorno. This is the
        /// only operation here that demands the Pagar right.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulo.Recebiveis, Direito = Direito.Pagar)]
        public RecebimentoBoletoDto QuitarParcelaRecebimentoBoleto(QuitacaoParcelaRecebimentoBoletoArquivoRetornoDto quitacaoDto)
        {
            return _recebimentoAppService.QuitarParcelaBoletoComArquivoRetorno(quitacaoDto, _usuarioIdentity);
        }

        /// <summary>
        /// Void and synchronous: the caller learns only whether the forwarded reversal completed or
        /// faulted. The right demanded is Alterar.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulo.Recebiveis, Direito = Direito.Alterar)]
        public void EstornarAsync(RecebimentoDto recebimentoDto)
        {
            _recebimentoAppService.Estornar(recebimentoDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.Recebiveis, Direito = Direito.Consultar)]
        public void RenegociarAsync(RecebimentoDto recebimentoDto)
        {
            _recebimentoAppService.Renegociar(recebimentoDto, _usuarioIdentity);
        }

        /// <summary>
        /// Pending installments are looked up by the person reference alone; no identity is passed.
        /// </summary>
        public IEnumerable<RecebimentoDto> ObterPendentes(string pessoaReferencia)
        {
            return _recebimentoAppService.ObterPendentes(pessoaReferencia);
        }

        /// <summary>
        /// Calls the same ObterPendentes as the method above, so both return the result of one
        /// query for the same person reference.
        /// </summary>
        public IEnumerable<RecebimentoDto> ObterPendentesPontoDeVenda(string pessoaReferencia)
        {
            return _recebimentoAppService.ObterPendentes(pessoaReferencia);
        }

        public RecebimentoDto ObterPorReferencia(long referencia)
        {
            return _recebimentoAppService.ObterPorReferencia(referencia);
        }

        /// <summary>
        /// Both history queries forward the reference and the two dates untouched. No range check,
        /// such as an end date before the start date, happens here.
        /// </summary>
        public async Task<IEnumerable<HistoricoParcelaDto>> ObterHistoricosParcelaPessoaPorPeriodo(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            return await _recebimentoAppService.ObterHistoricosParcelaPessoaPorPeriodo(pessoaReferencia, dataInicial, dataFinal);
        }

        public async Task<IEnumerable<HistoricoParcelaDto>> ObterHistoricosParcelaTipoSegmentacaoPorPeriodo(string tipoSegmentacaoReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            return await _recebimentoAppService.ObterHistoricosParcelaTipoSegmentacaoPorPeriodo(tipoSegmentacaoReferencia, dataInicial, dataFinal);
        }

        public IEnumerable<RecebimentoRenegociacaoDto> ObterParcelasAtrasadasPorVencimento(DateTime dataInicial, DateTime dataFinal)
        {
            return _recebimentoAppService.ObterParcelasAtrasadasPorVencimento(dataInicial, dataFinal);
        }

        /// <summary>
        /// Forwards the flag unchanged. The returned list has the same type that
        /// InativarAtivarParcelas below accepts together with the flag.
        /// </summary>
        public IEnumerable<RecebimentoDto> ObterParcelasParaInativarAtivar(RecebimentoDto recebimentoDto, bool inativando)
        {
            return _recebimentoAppService.ObterParcelasParaInativarAtivar(recebimentoDto, inativando);
        }

        public void InativarAtivarParcelas(IEnumerable<RecebimentoDto> parcelasInativar, bool inativar)
        {
            _recebimentoAppService.InativarAtivarParcelas(parcelasInativar, inativar, _usuarioIdentity);
        }

        public IEnumerable<RecebimentoRenegociacaoDto> ObterParcelasPendentesPorVencimento(DateTime dataInicial, DateTime dataFinal)
        {
            return _recebimentoAppService.ObterParcelasPendentesPorVencimento(dataInicial, dataFinal);
        }

        /// <summary>
        /// params lets C# callers list ids directly. The resulting array is forwarded as is.
        /// </summary>
        public IEnumerable<PagamentoRecebimentoDto> ObterPorId(params string[] ids)
        {
            return _recebimentoAppService.ObterPorId(ids);
        }

        /// <summary>
        /// Returns whatever QuitacaoDto the application service builds, with no input and no
        /// identity.
        /// </summary>
        public QuitacaoDto ObterQuitacaoDto()
        {
            return _recebimentoAppService.ObterQuitacaoDto();
        }

        /// <summary>
        /// Forwards to PreencherDto rather than to an update call, and returns the DTO that method
        /// produces.
        /// </summary>
        public async Task<RecebimentoDto> AtualizarDtoAsync(RecebimentoDto dto)
        {
            return await _recebimentoAppService.PreencherDto(dto);
        }

        /// <summary>
        /// Obtains a DTO from ObterDto without any input from the caller.
        /// </summary>
        public async Task<RecebimentoDto> ObterDtoAsync()
        {
            return await _recebimentoAppService.ObterDto();
        }

        /// <summary>
        /// Totals take the same PesquisaDto as the searches and the Consultar right, without the
        /// user identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulo.Recebiveis, Direito = Direito.Consultar)]
        public async Task<TotalDto> ObterTotaisAsync(PesquisaDto pesquisaDto)
        {
            return await _recebimentoAppService.ObterTotais(pesquisaDto);
        }

        /// <summary>
        /// Images and files are fetched by the same receivable reference string through separate
        /// application-service calls.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulo.Recebiveis, Direito = Direito.Consultar)]
        public async Task<IEnumerable<AnexoPagamentoRecebimentoDto>> ObterImagens(string recebimentoReferencia)
        {
            return await _recebimentoAppService.ObterImagens(recebimentoReferencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = Modulo.Recebiveis, Direito = Direito.Consultar)]
        public async Task<IEnumerable<AnexoPagamentoRecebimentoDto>> ObterArquivos(string recebimentoReferencia)
        {
            return await _recebimentoAppService.ObterArquivos(recebimentoReferencia);
        }
        /// <summary>
        /// Saving attachments demands Atualizar and passes only the DTO to the application service.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = Modulo.Recebiveis, Direito = Direito.Atualizar)]
        public void SalvarAnexosLista(PagamentoRecebimentoDto dto)
        {
            _recebimentoAppService.SalvarAnexosLista(dto);
        }  
        /// <summary>
        /// Forwards the installment identifiers together with the identity. The sequence is passed
        /// through unchanged, even when it is empty.
        /// </summary>
        public void QuitarParcelasAvista(IEnumerable<string> parcelas)
        {
            _recebimentoAppService.QuitarParcelasAvista(parcelas, _usuarioIdentity);
        }
    }
}
