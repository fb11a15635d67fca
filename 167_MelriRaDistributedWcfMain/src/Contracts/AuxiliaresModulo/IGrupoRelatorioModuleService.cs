/*
 * Declares a WCF service contract of five asynchronous report queries over groups and subgroups.
 * Each query is bounded by a DateTime range and a consolidado flag. Some are narrowed further by a
 * group, subgroup or seller reference string.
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
    public interface IGrupoRelatorioModuleService
    {
        /// <summary>
        /// Takes the same date, consolidado and subgroup arguments as the query below but returns a
        /// different DTO type. Only this one also filters by seller reference.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemVendidoPorSubGrupoDto>> ObterItensVendidosPorSubGrupo(DateTime dataInicial, DateTime dataFinal, bool consolidado,
            string subGrupoReferencia, string vendedorReferencia);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemCompradoPorSubGrupoDto>> ObterItensCompradosPorSubGrupo(DateTime dataInicial, DateTime dataFinal, bool consolidado,
            string subGrupoReferencia);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<VendasPorGrupoDto>> ObterVendasPorGrupo(DateTime dataInicial, DateTime dataFinal, bool consolidado, string vendedorReferencia);

        /// <summary>
        /// Unlike its siblings, this query takes an int tipoPrecoCusto selector and places
        /// consolidado after the reference argument. Positional callers must follow this particular
        /// order.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<VendasPorGrupoDto>> ObterVendasPorSubgrupo(DateTime dataInicial, DateTime dataFinal, string grupoReferencia, bool consolidado, int tipoPrecoCusto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<VendasPorDiaSemanaSubgrupoDto>> ObterVendasPorDiaSemanaSubgrupo(DateTime dataInicial, DateTime dataFinal, string subGrupoReferencia, bool consolidado);
    }
}
