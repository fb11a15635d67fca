/*
 * Declares the MaterialAroDto contract: the inherited add operation plus a parameterless listing.
 */
using MelriRa.Application.Main.Dto.Cadastros.MateriaisAro;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IMaterialAroAppService : IAdicionarAppService<MaterialAroDto>
    {
        IEnumerable<MaterialAroDto> ObterMateriaisAro();
    }
}
