/*
 * Declares two JSON GET routes for animal data: a paged listing of AnimalMobileDto and the
 * InternacaoMobileDto records for one animal reference.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.Controllers
{
    [ServiceContract]
    [WebHttp]
    public interface IAnimalController
    {
        /// <summary>
        /// pagina, registros and lastTs are path strings. The template gives none of them a
        /// default, so all three segments must be present for a request to match.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/{pagina}/{registros}/{lastTs}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<AnimalMobileDto>>> ObterAnimais(string pagina, string registros, string lastTs);

        /// <summary>
        /// The literal 'internacoes' segment separates this route from the paged listing.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "v1/internacoes/{animalReferencia}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        Task<ApiData<IEnumerable<InternacaoMobileDto>>> ObterInternacoesPorAnimal(string animalReferencia);
    }
}
