/*
 * Declares an asynchronous call returning a TabelaDePrecoConversao sequence; the default here
 * returns an empty one.
 */
using TalriBex.Framework.Models.Cadastros.TabelasDePrecos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface ITabelaPrecoAppService
    {
        Task<IEnumerable<TabelaDePrecoConversao>> ObterListaTabelasDePreco();
    }
}
