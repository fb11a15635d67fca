/*
 * Declares one parameterless async call that yields a single Compras object.
 */
using TalriBex.IxdeTor.Objects;
using System.Threading.Tasks;

namespace TalriBex.IxdeTor.Services.Interfaces
{
    public interface IComprasService
    {
        Task<Compras> ObterCompras();
    }
}
