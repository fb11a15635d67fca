/*
 * Declares the WCF service contract for PessoaDto records. It merges inherited add, update and
 * active/inactive search members with its own operations for lookup, credit and cashback entries,
 * anonymization, attachments and document checks. Task-returning and synchronous operations sit
 * side by side in the same contract, so some calls complete asynchronously on the service while
 * others return their value directly.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ServiceModel;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    /// <summary>
    /// Marked Protected, unlike the companion IPessoaOutrasInformacoesModuleService, which carries
    /// NoProtected. The generic base interfaces are closed over PessoaDto, so their inherited
    /// members exchange that DTO.
    /// </summary>
    [ServiceContract]
    [Protected]
    public interface IPessoaModuleService :
        IReferenciaAdicionarService<PessoaDto>,
        IReferenciaAtualizarService<PessoaDto>,
        IPesquisaAtivosInativosCustom,
        IAdicionar<PessoaDto>,
        IAtualizar<PessoaDto>
    {
        /// <summary>
        /// Each operation in this contract declares ApplicationServiceError as its fault detail, so
        /// a client can catch FaultException&lt;ApplicationServiceError&gt; the same way for any
        /// call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaDto>> PesquisarAtivosPorEnderecoPrincipalAsync(string informacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ClienteDto ObterClienteDto(string pessoaReferencia);

        /// <summary>
        /// Lookups take the record reference as a plain string rather than a typed key.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        PessoaDto ObterPessoaPorId(string pessoaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        PessoaDto ObterPessoaPorDocumento(string documento);

        /// <summary>
        /// Only a date is passed, so the company being checked is not chosen by the caller.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool VerificarUltimaEcfReducaoZEmpresa(DateTime dataMovimento);

        /// <summary>
        /// Takes no parameters, so the answer depends only on state held by the service.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool IsMatrizFilial();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ItemCreditoDebitoClienteDto> ObterItensCreditoDebitoCliente(string pessoaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ItemCreditoDebitoCashbackDto> ObterItensCreditoDebitoCashback(string pessoaReferencia);

        /// <summary>
        /// Returns a bare Task: the caller learns of completion or a fault but gets no result
        /// value.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task ZerarCreditosCliente(string pessoaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task AtualizarMovimentoContaCreditosCliente(string creditoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ItemCreditoDebitoClienteDto> AdicionarItemCreditoCliente(ItemCreditoDebitoClienteDto dto);

        /// <summary>
        /// Unlike AdicionarItemCreditoCliente just above, this operation is synchronous, though it
        /// takes and returns the same DTO type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ItemCreditoDebitoClienteDto GerarRecebimentoCreditoCliente(ItemCreditoDebitoClienteDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task CancelarParcelaCreditoCliente(string parcelaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PessoaDto> Anonimizar(string pessoaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaDto>> ObterPessoasAtivasPorTipoCadastro(TipoPessoaCadastro tipoPessoaCadastro);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<PessoaDto> ObterPessoasReceptorasDoacaoCashBack();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task ZerarCashbackCliente(string pessoaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task AdicionarItemCashbackCliente(ItemCreditoDebitoCashbackDto dto);

        /// <summary>
        /// Receives the whole credit collection together with the owning reference and answers with
        /// the updated PessoaDto, so the caller can refresh its copy in one round trip.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PessoaDto> AtualizarCreditosServicos(IEnumerable<CreditoServicoDto> creditos, string pessoaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoPessoaDto>> ObterImagens(string pessoaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoPessoaDto>> ObterArquivos(string pessoaReferencia);

        /// <summary>
        /// Answers only yes or no for a document string, whereas ObterPessoaPorDocumento returns
        /// the record itself.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool VerificarDuplicidadeDocumento(string documento);
    }
}
