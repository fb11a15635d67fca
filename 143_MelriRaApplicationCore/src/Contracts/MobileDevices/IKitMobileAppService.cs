/*
 * Declares a paged async read of KitMobileDto for the caller's identity. Unlike
 * IGrupoMobileAppService, lastTs has no default here and must always be supplied.
 */
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IKitMobileAppService
    {
        Task<ApiData<IEnumerable<KitMobileDto>>> Obter(short pagina, int registros, TimeSpan lastTs, IUsuarioIdentity usuarioIdentity);
    }
}
