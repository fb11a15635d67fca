/*
 * Declares the WCF contract, marked with ProtectedAttribute, for the Sintegra file. It inherits
 * line generation closed over GeradorArquivoSintegraDto and adds two synchronous operations: one
 * lists UFDto for movement recipients in a date range, and one returns the parameter DTO.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ProtectedAttribute]
    [ServiceContract]
    public interface IGeradorArquivoSintegraModuleService : IGeradorArquivoModuleService<GeradorArquivoSintegraDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<UFDto> ObterUFsDestinatarioMovimentacao(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        GeradorArquivoSintegraDto ObterParametrosArquivoSintegraDto();
    }
}
