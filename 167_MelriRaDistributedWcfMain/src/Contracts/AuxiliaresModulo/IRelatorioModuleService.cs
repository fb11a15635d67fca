/*
 * Declares a Protected WCF contract for report favorites and saved parameter templates. Two Task
 * operations return lists, and five void operations add, remove, save or record use of a single
 * DTO sent by the client. ObterRelatoriosFavoritosPorUsuario takes no arguments, so the contract
 * itself carries no user identifier.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Relatorios;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IRelatorioModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RelatorioFavoritoDto>> ObterRelatoriosFavoritosPorUsuario();

        /// <summary>
        /// This operation and the other void operations below are not marked IsOneWay, so each is
        /// still request-reply. The client waits for an empty reply and can receive an
        /// ApplicationServiceError fault if the call fails.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AdicionarRelatorioFavorito(RelatorioFavoritoDto relatorioFavoritoDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void RemoverRelatorioFavorito(RelatorioFavoritoDto relatorioFavoritoDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RelatorioParametroTemplateDto>> ObterTemplatesParametros();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SalvarTemplateParametros(RelatorioParametroTemplateDto relatorioParametroTemplateDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void RemoverTemplateParametros(RelatorioParametroTemplateDto relatorioParametroTemplateDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void RegistrarUsoTemplateParametros(RelatorioParametroTemplateDto relatorioParametroTemplateDto);
    }
}
