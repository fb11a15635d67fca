/*
 * Builds a sequence of Persistent<EmailModelo> asynchronously and saves one. Both methods share
 * the element type, so output feeds input directly.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarEmailModeloService
    {
        Task<IEnumerable<Persistent<EmailModelo>>> MontarListaEmailModelos();
        Task SalvarListaEmailModelos(IEnumerable<Persistent<EmailModelo>> emailModelos);
    }
}
