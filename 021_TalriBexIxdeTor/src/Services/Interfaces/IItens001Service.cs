/*
 * Declares one parameterless async call that yields a single Itens001 object.
 */
using TalriBex.IxdeTor.Objects;
using System.Threading.Tasks;

namespace TalriBex.IxdeTor.Services.Interfaces
{
    public interface IItens001Service
    {
        Task<Itens001> ObterItens001();
    }
}
