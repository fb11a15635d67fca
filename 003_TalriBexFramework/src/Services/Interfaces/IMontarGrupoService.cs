/*
 * Declares two build-and-save pairs. Sub-groups use the PersistentSubGrupo wrapper, and groups use
 * a Persistent wrapper around GrupoPersistencia.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.Grupos.Persistents;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarGrupoService
    {
        Task<IEnumerable<PersistentSubGrupo<SubGrupo>>> MontarListaSubGrupos();
        Task SalvarListaSubGrupos(IEnumerable<PersistentSubGrupo<SubGrupo>> subGrupos);

        /// <summary>
        /// Building groups needs a sub-group list of the type MontarListaSubGrupos returns, so a
        /// caller gets sub-groups first.
        /// </summary>
        Task<IEnumerable<Persistent<GrupoPersistencia>>> MontarListaGrupos(
            IEnumerable<PersistentSubGrupo<SubGrupo>> subGrupos);
        Task SalvarListaGrupos(IEnumerable<Persistent<GrupoPersistencia>> grupos);
    }
}
