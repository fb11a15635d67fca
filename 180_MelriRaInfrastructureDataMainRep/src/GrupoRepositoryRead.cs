/*
 * Reads groups from a MongoDB collection and rebuilds each one with its subgroups, which are
 * stored apart and referenced by id. Every read path follows the same steps. It loads the groups
 * and casts each one to GrupoPersistencia to reach SubGruposReferencia. It fetches all referenced
 * subgroups in one GetIn call. Criar then gets only the subgroups whose Id appears in that group's
 * own references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class GrupoRepositoryRead : RepositoryRead<Grupo>, IGrupoRepositoryRead
    {
        private readonly IRepositoryRead <SubGrupo> _subGrupoRepositoryRead;

        public GrupoRepositoryRead(IRepositoryRead<SubGrupo> subGrupoRepositoryRead)
        {
            _subGrupoRepositoryRead = subGrupoRepositoryRead;
        }

        /// <summary>
        /// The casts mean every loaded Grupo must be a GrupoPersistencia, otherwise an
        /// InvalidCastException is raised.
        /// </summary>
        public override async Task<IPage<Grupo>> Find(ISpecification<Grupo> specification, string informacao, short pagina = 1, int tamanho = int.MaxValue, SortType pSort = SortType.Ascending,
            Expression<Func<Grupo, object>> pOrderBy = null)
        {
            var grupoPage = await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy);

            var subGrupos = _subGrupoRepositoryRead.GetIn(x => x.Id, grupoPage.Lista.SelectMany(x => ((GrupoPersistencia) x).SubGruposReferencia));

            // If a group references a and b and the fetch returned a, b and c, that group's Criar
            // receives only a and b.
            var grupos = grupoPage.Lista.Select(grupo => ((GrupoPersistencia)grupo).Criar(subGrupos.Where(x => ((GrupoPersistencia)grupo).SubGruposReferencia.Any(s => s == x.Id))));

            // The returned page is built from the requested page number and size plus the rebuilt
            // groups, not from the base page object.
            return new Page<Grupo>(pagina, tamanho, grupos);
        }


        public IEnumerable<Grupo> GetAll()
        {
            // An empty filter matches every document, inactive groups included.
            var grupos = Collection.FindSync(FilterDefinition<Grupo>.Empty).ToList();

            var subGrupos = _subGrupoRepositoryRead.GetIn(x => x.Id, grupos.SelectMany(x => ((GrupoPersistencia) x).SubGruposReferencia));

            return grupos.Select(grupo => ((GrupoPersistencia) grupo).Criar(subGrupos.Where(x => ((GrupoPersistencia) grupo).SubGruposReferencia.Any(s => s == x.Id))));
        }

        public IEnumerable<Grupo> GetAllAtivo()
        {
            // Same steps as GetAll, limited to groups whose Ativo is true.
            var grupos = Collection.Find(x => x.Ativo).ToList();

            var subGrupos = _subGrupoRepositoryRead.GetIn(x => x.Id, grupos.SelectMany(x => ((GrupoPersistencia)x).SubGruposReferencia));

            return grupos.Select(grupo => ((GrupoPersistencia)grupo).Criar(subGrupos.Where(x => ((GrupoPersistencia)grupo).SubGruposReferencia.Any(s => s == x.Id))));
        }

    }
}
