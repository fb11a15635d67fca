/*
 * Declares one async member that takes no parameters and returns EmpresaMobileDto entries in an
 * ApiData wrapper.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IEmpresaMobileAppService
    {
        Task<ApiData<IEnumerable<EmpresaMobileDto>>> Obter();
    }
}
