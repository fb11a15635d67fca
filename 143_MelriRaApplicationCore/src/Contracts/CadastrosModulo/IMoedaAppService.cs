/*
 * Declares the MoedaDto contract: generic CRUD plus a synchronous query for active entries.
 */
using MelriRa.Application.Main.Dto.Cadastros.Moedas;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IMoedaAppService: ICrudAppService<MoedaDto>
    {
        IEnumerable<MoedaDto> ObterAtivos();
    }
}
