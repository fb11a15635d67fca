/*
 * Declares one async, paged read of price tables: a short page index, an int page size and a
 * TimeSpan lastTs, with the list wrapped in ApiData.
 */
using System;
using MelriRa.Application.Main.Dto;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface ITabelaPrecoMobileAppService
    {
        Task<ApiData<IEnumerable<TabelaPrecoMobileDto>>> Obter(short pagina, int tamanho, TimeSpan lastTs);
    }
}
