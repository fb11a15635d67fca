/*
 * Declares room-oriented mobile members over HospedagemMobileDto. The read queries are synchronous
 * and take no identity, and two of them take date ranges as strings; the two updating members are
 * async and take the caller's IUsuarioIdentity.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IHospedagemMobileAppService
    {
        /// <summary>
        /// This query takes no parameters, unlike the two period queries.
        /// </summary>
        ApiData<IEnumerable<HospedagemMobileDto>> ObterQuartosLimpeza();
        /// <summary>
        /// The period bounds arrive as strings, and parsing and range checks are left to the
        /// implementation.
        /// </summary>
        ApiData<IEnumerable<HospedagemMobileDto>> VerificarQuartosParaManutencao(string dataInicial, string dataFinal);
        Task<ApiData<HospedagemMobileDto>> AtualizarHistoricoSituacao(HospedagemMobileDto dto, IUsuarioIdentity usuarioIdentity);

        Task<ApiData<HospedagemMobileDto>> AdicionarManutencao(HospedagemMobileDto dto,
            IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Like VerificarQuartosParaManutencao, this query takes its period as two strings and no
        /// identity.
        /// </summary>
        ApiData<IEnumerable<HospedagemMobileDto>> ObterQuartosOcupadosPeriodo(string dataInicial, string dataFinal);
    }
}
