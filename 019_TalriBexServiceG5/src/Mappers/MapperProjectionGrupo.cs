/*
 * Builds Grupo objects with their subgroups from query rows whose first element is a Grupo, and
 * returns only groups that keep at least one subgroup.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Mappers.Base.ProdutosServicosEmpresa;
using TalriBex.ServiceG5.Objects.Grupos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionGrupo : MapperProjection<Grupo>
    {
        private readonly MapperProjectionSubGrupo _mapperProjectionSubGrupo;

        public MapperProjectionGrupo() : base()
        {
            _mapperProjectionSubGrupo = new MapperProjectionSubGrupo();
        }

        public override IEnumerable<Grupo> Map(IEnumerable<object[]> allObjs)
        {
            List<Grupo> grupos = new List<Grupo>();

            IEnumerable<SubGrupo> subGrupos = this._mapperProjectionSubGrupo.Get(allObjs);

            // Grouping by the Grupo Id in element 0 keeps one row per group, so joined rows that
            // repeat the same group yield a single Grupo.
            foreach (var obj in allObjs.GroupBy(grupo => ((Grupo)grupo[0]).Id).Select(x => x.FirstOrDefault()))
            {
                Grupo grupo = obj.To<Grupo>();

                // Subgroups whose Descricao fails IsNotNullOrEmpty are skipped, so a group whose
                // subgroups all fail that check is dropped below.
                grupo.SubGrupos = subGrupos.Where(x => x.GrupoId == grupo.Id && x.Descricao.IsNotNullOrEmpty()).ToList();

                if (grupo.SubGrupos.Any())
                {
                    grupos.Add(grupo);
                }
            }

            return grupos;
        }
    }
}
