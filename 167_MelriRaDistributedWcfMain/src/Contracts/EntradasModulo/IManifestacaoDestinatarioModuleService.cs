/*
 * Declares the NF-e recipient-manifestation service on top of the inherited advanced-search
 * contract. It has the same search, document query, history, reset and access-key operations as
 * the CTe contract. It adds a situation query and a report over a date range, and every operation
 * can fail with ApplicationServiceError.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo
{
    [ServiceContract]
    [Protected]
    public interface IManifestacaoDestinatarioModuleService : IPesquisaAvancadaService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> PesquisarManifestacoesDestinatarioAsync(PesquisaDto pesquisaDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ManifestacaoDestinatarioDto>> ConsultarDocumentos();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ManifestacaoDestinatarioDto> AdicionarHistoricoAsync(HistoricoManifestacaoDestinatarioDto historico);

        /// <summary>
        /// Takes four primitives: an id and an access key as strings, the IBGE municipality code as
        /// an int, and the CNPJ as a string. It returns the manifestation DTO asynchronously.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ManifestacaoDestinatarioDto> ConsultarSituacao(string id, string chaveAcesso, int codigoIbge, string cnpj);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void ZerarNsuNfe();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ManifestacaoDestinatarioDto> VerificarNotaJaCadastradaPorChaveAcesso(string chaveAcesso);
        
        /// <summary>
        /// The two dates bound the period, and the consolidado flag is a third, independent input.
        /// Results are report DTOs from the crosscutting Relatorios namespace rather than the
        /// ManifestacaoDestinatarioDto used elsewhere in this contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ManifestacaoDestinatarioRelatorioDto>> ObterManifestacoesDestinatarioPorPeriodo(DateTime dataInicial, DateTime dataFinal, bool consolidado);

    }
}
