/*
 * Declares an asynchronous call returning a sequence of ObjetoConversao items from Movimentacoes.
 */
using TalriBex.Framework.Models.Movimentacoes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IObjetoAppService
    {
        Task<IEnumerable<ObjetoConversao>> ObterListaDeObjetos();
    }
}
