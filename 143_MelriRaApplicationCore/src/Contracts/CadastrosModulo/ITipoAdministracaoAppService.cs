/*
 * Declares a service contract that reuses the generic add contract for TipoAdministracaoDto and
 * adds one synchronous listing method.
 */
using MelriRa.Application.Main.Dto.Cadastros.TipoAdministracao;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface ITipoAdministracaoAppService :
        IAdicionarAppService<TipoAdministracaoDto>
    {
        IEnumerable<TipoAdministracaoDto> ObterTiposAdministracao();
    }
}
