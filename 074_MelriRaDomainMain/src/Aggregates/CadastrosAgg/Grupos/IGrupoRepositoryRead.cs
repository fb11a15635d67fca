/*
 * Read contract for Grupo that returns all groups or only the active ones.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos
{
    public interface IGrupoRepositoryRead : Infrastructure.Data.Core.Interfaces.IRepositoryRead<Grupo>
    {
        IEnumerable<Grupo> GetAll();
        IEnumerable<Grupo> GetAllAtivo();
    }
}
