/*
 * Declares the contract for InformacaoNutricionalDto records. It extends the generic CRUD contract
 * with a lookup over a collection of identifiers and an asynchronous duplication that receives the
 * caller's IUsuarioIdentity.
 */
using MelriRa.Application.Main.Dto.Cadastros.InformacoesNutricionais;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IInformacaoNutricionalAppService : ICrudAppService<InformacaoNutricionalDto>
    {
        IEnumerable<InformacaoNutricionalDto> ObterInformacoesNutricionaisPorId(IEnumerable<string> ids);
        Task<InformacaoNutricionalDto> DuplicarInformacaoNutricional(string idMovimentacao, IUsuarioIdentity usuarioIdentity);
    }
}
