/*
 * Declares the async build and save of EtiquetaConfiguracao items. The methods are named for
 * etiquetas, and both use the Persistent wrapper of the same type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarEtiquetaConfiguracaoService
    {
        Task<IEnumerable<Persistent<EtiquetaConfiguracao>>> MontarListaEtiquetas();
        Task SalvarListaEtiquetas(IEnumerable<Persistent<EtiquetaConfiguracao>> etiquetas);
    }
}
