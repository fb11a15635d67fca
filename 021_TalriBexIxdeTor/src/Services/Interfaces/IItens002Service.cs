/*
 * Declares one parameterless async call that yields a single Itens002 object.
 */
using TalriBex.IxdeTor.Objects;
using System.Threading.Tasks;

namespace TalriBex.IxdeTor.Services.Interfaces
{
    public interface IItens002Service
    {
        Task<Itens002> ObterItens002();
    }
}
