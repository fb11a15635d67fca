/*
 * Declares one async call with no paging or filter parameters that returns the PerfilMobileDto2
 * records wrapped in ApiData.
 */
using MelriRa.Application.Main.Dto;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Mobiles;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{

    public interface IPerfilMobileAppService
    {
        Task<ApiData<IEnumerable<PerfilMobileDto2>>> Obter();
    }
}
