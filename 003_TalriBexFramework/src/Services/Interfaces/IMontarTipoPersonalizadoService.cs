/*
 * Pairs an async build of TipoPersonalizado entries wrapped in Persistent with an async save. The
 * build's output passes unchanged to the save.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarTipoPersonalizadoService
    {
        Task<IEnumerable<Persistent<TipoPersonalizado>>> MontarListaTiposPersonalizados();
        Task SalvarListaTiposPersonalizados(IEnumerable<Persistent<TipoPersonalizado>> tiposPersonalizados);
    }
}
