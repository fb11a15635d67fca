/*
 * Adds a synchronous, unpaged ObterDoses listing to the generic add contract for DoseDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Doses;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IDoseAppService : IAdicionarAppService<DoseDto>
    {
        IEnumerable<DoseDto> ObterDoses();
    }
}
