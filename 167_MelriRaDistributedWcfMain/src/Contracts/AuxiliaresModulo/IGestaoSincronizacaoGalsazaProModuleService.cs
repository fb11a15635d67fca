/*
 * Declares a WCF service contract that lists sale records for a date range, sends selected records
 * back through Reenfileirar, and runs a generation step over a given date range.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IGestaoSincronizacaoGalsazaProModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<VendaSincronizacaoGalsazaProDto>> PesquisarPorData(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void Reenfileirar(IEnumerable<VendaSincronizacaoGalsazaProDto> registros);

        /// <summary>
        /// Returns only an int, not records, while taking the same pair of DateTime bounds that
        /// PesquisarPorData accepts.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<int> GerarRetroativas(DateTime dataInicial, DateTime dataFinal);
    }
}
