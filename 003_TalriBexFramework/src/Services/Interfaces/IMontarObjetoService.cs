/*
 * Declares an async build of Persistent<Objeto> wrappers and an async save that takes that same
 * sequence type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarObjetoService
    {
        Task<IEnumerable<Persistent<Objeto>>> MontarListaObjetos();
        Task SalvarListaObjetos(IEnumerable<Persistent<Objeto>> objetos);
    }
}
