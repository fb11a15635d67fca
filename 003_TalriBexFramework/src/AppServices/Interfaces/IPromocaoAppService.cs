/*
 * Declares an asynchronous call returning a PromocaoConversao sequence; the default here returns
 * an empty one.
 */
using TalriBex.Framework.Models.Cadastros.Promocoes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IPromocaoAppService
    {
        Task<IEnumerable<PromocaoConversao>> ObterListaPromocoes();
    }
}
