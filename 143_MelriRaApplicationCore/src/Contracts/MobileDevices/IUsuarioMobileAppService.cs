/*
 * Declares one async, paged read of users, taking a short page index and an int page size and
 * returning the list wrapped in ApiData.
 */
using MelriRa.Application.Main.Dto;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Mobiles;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IUsuarioMobileAppService
    {
        Task<ApiData<IEnumerable<UsuarioMobileDto2>>> Obter(short pagina, int tamanho);
    }
}
