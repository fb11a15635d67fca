/*
 * Declares an asynchronous call returning FatorConversao items, a model type that lacks the
 * Conversao suffix its siblings use.
 */
using TalriBex.Framework.Models.Cadastros.FatoresConversao;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IFatorConversaoAppService
    {
        Task<IEnumerable<FatorConversao>> ObterListaDeFatoresConversao();
    }
}
