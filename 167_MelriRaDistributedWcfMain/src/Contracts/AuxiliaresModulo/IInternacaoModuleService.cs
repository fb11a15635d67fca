/*
 * Declares a WCF service contract that extends a generic CRUD contract for InternacaoDto. It adds
 * queries for ongoing records, records per animal reference, related prescriptions and items, and
 * a date-range report, plus a save that takes the record together with its items. Synchronous
 * operations returning IEnumerable sit alongside task-based ones, so check each signature before
 * changing a caller.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    /// <summary>
    /// Operations of ICrudService&lt;InternacaoDto&gt; become part of this contract only if that
    /// base interface also carries [ServiceContract], as WCF requires for inherited contracts.
    /// </summary>
    [ServiceContract]
    [Protected]
    public interface IInternacaoModuleService
        : ICrudService<InternacaoDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<InternacaoDto>> ObterInternacoesEmAndamento(PesquisaDto pesquisa, bool mostrarObitosEAltas);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<PrescricaoMedicaDto> ObterPrescricoesMedicasPorInternacoesId(string internacaoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<InternacaoDto>> ObterInternacoesPorAnimal(string animalReferencia);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ItemDto> ObterItensInternacao(string internacaoReferencia);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<InternacaoRelatorioDto>> ObterInternacoesRelatorio(DateTime dataInicial, DateTime dataFinal, string animalReferencia, bool exibirObitosAltas);
        /// <summary>
        /// Sends the record and its item list together in one request and returns an InternacaoDto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<InternacaoDto> SalvarInternacao(InternacaoDto internacao, IEnumerable<ItemDto> itens);

        /// <summary>
        /// This void operation is request-reply: the caller waits until the server has applied it,
        /// and faults still reach the caller.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SetarInternacaoEdicao(string internacaoReferencia);
    }
}
