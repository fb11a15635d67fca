/*
 * Declares a Protected WCF contract with two operations that have identical signatures: each takes
 * one vendedorReferencia string and returns RelacaoVendedorClientesDto items. Because only the
 * names differ, WCF tells the two calls apart solely by each message's action.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IRelacaoVendedorClienteRelatorioModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RelacaoVendedorClientesDto>> ObterRelacaoVendedorClientes(String vendedorReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RelacaoVendedorClientesDto>> ObterClientesPorVendedor(String vendedorReferencia);
    }
}
