/*
 * Declares the WCF contract for MetaDto records over the generic CRUD and reference-based add and
 * update interfaces, adding two asynchronous queries that share one parameter list: a month-year
 * base date, integer origin and situation codes, and a BaseCalculoComissao value.
 */
using MelriRa.Application.Main.Dto.Cadastros.Metas;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [ProtectedAttribute]
    public interface IMetaModuleService :
        ICrudService<MetaDto>,
        IReferenciaAtualizarService<MetaDto>, IReferenciaAdicionarService<MetaDto>
    {
        /// <summary>
        /// The same four arguments given here and to ObterMetaGeral yield an
        /// ItensMovimentadosPorVendedorMetaDto list and one MetaGeralRelatorioDto respectively;
        /// origem and situacao are unchecked ints.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItensMovimentadosPorVendedorMetaDto>> ObterMetas(DateTime mesAnoBase,
            int origem,
            int situacao,
            BaseCalculoComissao tipoBaseCalculo);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MetaGeralRelatorioDto> ObterMetaGeral(DateTime mesAnoBase,
            int origem,
            int situacao,
            BaseCalculoComissao tipoBaseCalculo);
    }
}
