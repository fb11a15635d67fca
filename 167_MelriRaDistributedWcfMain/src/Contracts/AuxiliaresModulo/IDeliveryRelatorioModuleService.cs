/*
 * Declares the WCF contract, marked with ProtectedAttribute, for delivery reports:
 * EntregaPorEntregadorDto records, items launched in delivery, and items per production
 * environment. All three operations are task-based, return collections and declare
 * ApplicationServiceError as fault detail.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ProtectedAttribute]
    [ServiceContract]
    public interface IDeliveryRelatorioModuleService
    {
        /// <summary>
        /// Parameter order differs from the other two operations: consolidado comes first and
        /// pessoaReferencia precedes the dates, so positional callers must not copy the sibling
        /// signatures.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<EntregaPorEntregadorDto>> ObterEntregasPorEntregador(bool consolidado, string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemMovimentadoDto>> ObterItensLancadosNoDelivery(DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemEntregaProgramadaDto>> ObterItensPorAmbienteProducao(DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacao);

    }
}
