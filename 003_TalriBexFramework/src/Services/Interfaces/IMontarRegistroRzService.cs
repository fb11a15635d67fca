/*
 * Declares an async build and an async save that use RegistroR as their element type, although the
 * methods are named for RegistrosRz. Both wrap it in Persistent.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarRegistroRzService
    {
        Task<IEnumerable<Persistent<RegistroR>>> MontarListaRegistrosRz();
        Task SalvarListaRegistrosRz(IEnumerable<Persistent<RegistroR>> registrosRz);
    }
}
