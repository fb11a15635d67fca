/*
 * Converts source groups into GrupoCompleto entries with sequential ids. Groups are merged by
 * Descricao and the subgroup lists of merged groups are concatenated. Group ids and subgroup ids
 * are then assigned in order, with subgroups numbered across all groups rather than per group.
 * Only groups with a non-empty description and at least one subgroup end up in Grupos.
 */
using TalriBex.Framework.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceDbf.Objects.ProdutosEServicos
{
    public class GrupoLista
    {
        public GrupoLista()
        {
            Grupos = new List<GrupoCompleto>();
        }

        public void AdicionarGrupos(IEnumerable<Grupo> grupos)
        {
            var gruposSemSubGrupo = grupos.Where(g => !g.SubGrupos.Any()).ToList();

            var grupoPadrao = new GrupoCompleto
            {
                Id = 1,
                Ativo = true,
                Descricao = "Grupo padrão",
            };
            var idSubGrupo = 0;
            foreach (var item in gruposSemSubGrupo)
            {
                idSubGrupo++;

                var subGrupo = new SubGrupoCompleto
                {
                    Id = idSubGrupo,
                    Ativo = true,
                    Descricao = item.Descricao
                };

                grupoPadrao.SubGrupos.Add(subGrupo);
            }

            var emtrada = 0;

            idSubGrupo = 0;
            // Groups sharing a Descricao merge into one, taking Ativo from the first and keeping
            // all their subgroups in order, duplicates included. The query is lazy and runs when
            // the loop below starts.
            var gruposComSubGrupos = grupos.Where(g => g.Descricao.IsNotNullOrEmpty() && g.SubGrupos.Any())
                .GroupBy(g => g.Descricao)
                .Select(g => new Grupo
                {
                    Ativo = g.FirstOrDefault().Ativo,
                    Descricao = g.Key,
                    SubGrupos = g.SelectMany(s => s.SubGrupos).ToList(),
                });
            foreach (var item in gruposComSubGrupos)
            {
                emtrada++;
                // idSubGrupo keeps counting across groups, and ToList runs the lambda at once. For
                // example, group A with two subgroups and group B with three give A Id 1 holding
                // subgroups 1 and 2, and B Id 2 holding subgroups 3 to 5.
                var subGrupos = item.SubGrupos.Select(descricaoSubGrupo => new SubGrupoCompleto
                {
                    Id = idSubGrupo += 1,
                    Ativo = true,
                    Descricao = descricaoSubGrupo
                }).ToList();

                var grupoCompleto = new GrupoCompleto
                {
                    Id = emtrada,
                    Ativo = item.Ativo,
                    Descricao = item.Descricao,
                    SubGrupos = subGrupos
                };

                Grupos.Add(grupoCompleto);
            }
        }

        public IList<GrupoCompleto> Grupos { get; }
    }
}
