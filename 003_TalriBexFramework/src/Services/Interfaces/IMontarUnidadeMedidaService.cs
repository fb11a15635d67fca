/*
 * Declares two asynchronous operations over Persistent<UnidadeMedida>: MontarListaUnidadesMedidas
 * yields a sequence and SalvarListaUnidadesMedidas stores one, both with the same element type.
 */
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarUnidadeMedidaService
    {
        Task<IEnumerable<Persistent<UnidadeMedida>>> MontarListaUnidadesMedidas();
        Task SalvarListaUnidadesMedidas(IEnumerable<Persistent<UnidadeMedida>> unidadesMedidas);
    }
}
