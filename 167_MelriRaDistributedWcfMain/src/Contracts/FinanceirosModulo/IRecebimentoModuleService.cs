/*
 * WCF contract for RecebimentoDto records. It inherits the totals contract and the settlement
 * contract closed over RecebimentoDto, so Quitar, EstornarAsync and ObterTotaisAsync are exposed
 * on this endpoint too. Its own operations cover debt balance and pending installments per person,
 * boleto settlement and installments listed by due-date range. They also cover bulk inactivation
 * or activation, renegotiation, point-of-sale settlement, attachments, and settling a list of
 * installments at once.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo
{
    [Protected]
    [ServiceContract]
    public interface IRecebimentoModuleService : IPesquisaAtivosInativosCustom,
                                                 IAdicionar<RecebimentoDto>,
                                                 IAtualizar<RecebimentoDto>,
                                                 IReferenciaAdicionarService<RecebimentoDto>,
                                                 IReferenciaAtualizarService<RecebimentoDto>,
                                                 IPesquisaAvancadaService,
                                                 IPagamentoRecebimentoTotalService,
                                                 IPagamentoRecebimentoQuitacaoService<RecebimentoDto>
    {
        /// <summary>
        /// Keyed by a pessoaId string, while the pending lookups below take a pessoaReferencia. It
        /// returns a bare decimal, not a DTO.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        decimal ObterSaldoDevedor(string pessoaId);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<RecebimentoDto> ObterPendentes(string pessoaReferencia);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<RecebimentoDto> ObterPendentesPontoDeVenda(string pessoaReferencia);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        RecebimentoBoletoDto QuitarParcelaRecebimentoBoleto(QuitacaoParcelaRecebimentoBoletoArquivoRetornoDto quitacaoDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<RecebimentoRenegociacaoDto> ObterParcelasAtrasadasPorVencimento(DateTime dataInicial, DateTime dataFinal);
        /// <summary>
        /// The result has the same type InativarAtivarParcelas accepts, so the selected
        /// installments can be passed on directly. The bool states which direction is being
        /// prepared.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<RecebimentoDto> ObterParcelasParaInativarAtivar(RecebimentoDto recebimentoDto, bool inativando);
        /// <summary>
        /// This returns void, so the caller gets no per-installment outcome, only completion or the
        /// declared fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void InativarAtivarParcelas(IEnumerable<RecebimentoDto> parcelasInativar, bool inativar);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<RecebimentoRenegociacaoDto> ObterParcelasPendentesPorVencimento(DateTime dataInicial, DateTime dataFinal);
        /// <summary>
        /// Unlike the string referencias used elsewhere in this contract, this lookup takes the
        /// referencia as a long.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        RecebimentoDto ObterPorReferencia(long referencia);
        /// <summary>
        /// RenegociarAsync and QuitarPontoDeVendaAsync return void and QuitadoDto, not Task. WCF
        /// therefore runs them as synchronous operations and keeps the Async suffix in their
        /// operation names.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void RenegociarAsync(RecebimentoDto dto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        QuitadoDto QuitarPontoDeVendaAsync(QuitacaoDto quitacaoDto);
        /// <summary>
        /// ObterImagens and ObterArquivos share one signature, and both return
        /// AnexoPagamentoRecebimentoDto items for a recebimentoReferencia.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoPagamentoRecebimentoDto>> ObterImagens(string recebimentoReferencia);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoPagamentoRecebimentoDto>> ObterArquivos(string recebimentoReferencia);
        /// <summary>
        /// Takes the base PagamentoRecebimentoDto rather than RecebimentoDto, the same type that
        /// ObterPorId returns.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SalvarAnexosLista(PagamentoRecebimentoDto dto);
        /// <summary>
        /// Receives only installment identifiers as strings, not DTOs, and returns nothing.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void QuitarParcelasAvista(IEnumerable<string> parcelas);
    }
}
