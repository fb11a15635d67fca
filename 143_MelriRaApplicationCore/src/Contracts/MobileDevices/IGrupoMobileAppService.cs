/*
 * Declares a paged async read of SubGrupoMobileDto. lastTs defaults to a zero TimeSpan, written as
 * new TimeSpan() because an optional parameter needs a compile-time default.
 */
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IGrupoMobileAppService
    {
        Task<ApiData<IEnumerable<SubGrupoMobileDto>>> Obter(short pagina, int registros, TimeSpan lastTs = new TimeSpan());
    }
}
