/*
 * Declares the service contract a client uses to fetch industry budget report rows, filtered by a
 * date range, a date-filter type, a status code and a person reference, returned asynchronously as
 * a collection that may fail with an ApplicationServiceError fault.
 */
#region Usings

using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

#endregion Usings

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [ProtectedAttribute]
    public interface IOrcamentoIndustriaRelatorioModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<OrcamentoIndustriaRelatorioDto>> ObterOrcamentosIndustria(DateTime dataInicial, DateTime dataFinal, int tipoFiltroData, int codigoSituacao, string pessoaReferencia);
    }
}
