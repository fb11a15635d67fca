/*
 * Exposes one synchronous query that returns AniversarianteDto entries for a given date, filtered
 * by an integer person-type code.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IGerenciamentoRotinaDiariaAppService
    {
        IEnumerable<AniversarianteDto> ObterAniversariantesDoDia(DateTime data, int tipoPessoa);
    }
}
