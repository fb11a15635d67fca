/*
 * Group and subgroup records used for conversion. SetarGrupo fills a GrupoConversao, which
 * collects SubGrupoConversao entries. Each entry is created and filled inside SetarSubGrupo and
 * then appended to the group's list. Both description fields pass through ToStringEmpty before
 * they are stored.
 */
using TalriBex.Framework.Helpers;
using System.Collections.Generic;

namespace TalriBex.Framework.Models.Cadastros.Grupos
{
    public class GrupoConversao
    {
        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public string Descricao { get; private set; }
        /// <summary>
        /// The list is created in the constructor and the property has no setter, so one list lasts
        /// as long as the group and callers holding it see later additions.
        /// </summary>
        public IList<SubGrupoConversao> SubGruposConversao { get; }

        public GrupoConversao()
        {
            SubGruposConversao = new List<SubGrupoConversao>();
        }

        public void SetarGrupo(int id, bool ativo, string descricao)
        {
            Id = id;
            Ativo = ativo;
            Descricao = descricao.ToStringEmpty();
        }

        /// <summary>
        /// Each call creates and appends a new subgroup, so two calls with the same id give two
        /// entries. idGrupo and descricaoGrupo are stored as given.
        /// </summary>
        public void SetarSubGrupo(int id, bool ativo, string descricao, int idGrupo, string descricaoGrupo)
        {           
            var subGrupoConversao = new SubGrupoConversao();
            subGrupoConversao.SetarSubGrupo(id, ativo, descricao, idGrupo, descricaoGrupo);
            AdicionarSubGrupo(subGrupoConversao);
        }

        private void AdicionarSubGrupo(SubGrupoConversao subGrupoConversao)
        {
            SubGruposConversao.Add(subGrupoConversao);
        }
    }

    public class SubGrupoConversao
    {
        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public string Descricao { get; private set; }
        public int IdGrupo { get; private set; }
        public string DescricaoGrupo { get; private set; }

        public void SetarSubGrupo(int id, bool ativo, string descricao, int idGrupo, string descricaoGrupo)
        {
           Id = id;
           Ativo = ativo;
           Descricao = descricao.ToStringEmpty();
           IdGrupo = idGrupo;
           DescricaoGrupo = descricaoGrupo.ToStringEmpty();
        }
    }
}
