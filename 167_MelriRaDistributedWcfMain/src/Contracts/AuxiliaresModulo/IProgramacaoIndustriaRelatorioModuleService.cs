/*
 * Declares a Protected WCF report contract with two request-reply operations. Both take a date
 * range and an Int32 codigoSituacao, and ObterProgramacoes also takes a tipoData code. Each
 * returns a DTO collection and declares ApplicationServiceError as its fault.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IProgramacaoIndustriaRelatorioModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ImpressoProgramacaoDto>> ObterProgramacoes(DateTime dataInicial, DateTime dataFinal, Int32 tipoData, Int32 codigoSituacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ImpressoProgramacaoEtapaProducaoMateriaPrimaDto>> ObterMateriasPrimasOrdensProducao(DateTime dataInicial, DateTime dataFinal, Int32 codigoSituacao);
    }
}
