/*
 * Declares one parameterless async call that yields a single Vendas object.
 */
using TalriBex.IxdeTor.Objects;
using System.Threading.Tasks;

namespace TalriBex.IxdeTor.Services.Interfaces
{
    public interface IVendasService
    {
        Task<Vendas> ObterVendas();
    }
}
