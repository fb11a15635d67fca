/*
 * A fluent builder for Grupo that collects a description and any number of subgroups, then hands
 * them to Grupo's constructor with the base factory's Ativo, Versao and Id.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos
{
    public class GrupoFactory : FactoryEntityBase<GrupoFactory>
    {
        private string _descricao;
        private readonly List<SubGrupo> _subGrupos;

        /// <summary>
        /// The list is created once here and never replaced, so AdicionarSubGrupos adds to it
        /// across repeated calls.
        /// </summary>
        public GrupoFactory()
        {
            _subGrupos = new List<SubGrupo>();
        }

        public virtual GrupoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;

            return this;
        }

        public virtual GrupoFactory AdicionarSubGrupos(IEnumerable<SubGrupo> subGrupos)
        {
            // When IsNull reports the input as null, it is skipped and never reaches AddRange.
            // Repeated calls add up, and duplicates are kept.
            if (subGrupos.IsNull())
                return this;

            _subGrupos.AddRange(subGrupos);

            return this;
        }

        public virtual Grupo Criar()
        {
            // Each call builds a new Grupo from the factory's current state.
            return new Grupo(_descricao, _subGrupos, Ativo, Versao, Id);
        }
    }
}
