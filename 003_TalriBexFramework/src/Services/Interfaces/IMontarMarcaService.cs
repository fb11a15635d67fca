/*
 * Pairs an async build of Persistent<Marca> wrappers with an async save. The build's result has
 * exactly the type the save accepts.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarMarcaService
    {
        Task<IEnumerable<Persistent<Marca>>> MontarListaMarcas();
        Task SalvarListaMarcas(IEnumerable<Persistent<Marca>> marcas);
    }
}
