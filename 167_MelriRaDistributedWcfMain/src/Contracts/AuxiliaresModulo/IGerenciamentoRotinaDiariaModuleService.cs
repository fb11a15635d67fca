/*
 * Declares a WCF contract, marked with NoProtectedAttribute, with one synchronous operation that
 * returns AniversarianteDto records for a date and an int tipoPessoa, declaring
 * ApplicationServiceError as fault detail.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [NoProtectedAttribute]
    [ServiceContract]
    public interface IGerenciamentoRotinaDiariaModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<AniversarianteDto> ObterAniversariantesDoDia(DateTime data, int tipoPessoa);
    }
}
