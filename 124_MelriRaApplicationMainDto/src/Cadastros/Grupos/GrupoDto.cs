/*
 * Holds a Descricao and a SubGrupos sequence over EntityDto, guarding every setter with
 * Guard.ArgumentNotNull and starting from empty values. AdicionarSubGrupos swaps the whole
 * sequence, and ToText formats the description. GrupoDtoNull pins the getters to empty values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.Grupos
{
    [KnownType(typeof(GrupoDtoNull))]
    public class GrupoDto : EntityDto
    {
        private string _descricao = string.Empty;
        private IEnumerable<SubGrupoDto> _subGrupos = new List<SubGrupoDtoNull>();

        public virtual string Descricao
        {
            get { return _descricao; }
            set { Guard.ArgumentNotNull(value,"value"); _descricao = value; }
        }

        public virtual IEnumerable<SubGrupoDto> SubGrupos
        {
            get { return _subGrupos; }
            set { Guard.ArgumentNotNull(value,"value"); _subGrupos = value; }
        }

        public void AdicionarSubGrupos(IEnumerable<SubGrupoDto> subGrupos)
        {
            Guard.ArgumentNotNull(subGrupos,"subGrupos");
            // Unlike AdicionarItens in GradeDto, the sequence is stored as given rather than
            // turned into a list, so the stored reference is the caller's own sequence.
            SubGrupos = subGrupos ?? new List<SubGrupoDtoNull>();
        }

        public override String ToText
        {
            // Example: Descricao "Bebidas" gives "Grupo: Bebidas". GrupoDtoNull inherits this and
            // gives "Grupo: " from its empty Descricao.
            get { return string.Format("Grupo: {0}", Descricao); }
        }
    }

    public class GrupoDtoNull : GrupoDto
    {
        public override string Descricao
        {
            get { return string.Empty; }
        }

        public override IEnumerable<SubGrupoDto> SubGrupos
        {
            get { return new List<SubGrupoDtoNull>(); }
        }

        public override string Id
        {
            get { return string.Empty; }
        }

        public override bool Ativo
        {
            get { return false; }
        }

        public override DateTime DataInclusao
        {
            get { return DateTime.MinValue; }
        }

        public override TimeSpan Versao
        {
            get { return TimeSpan.Zero; }
        }
    }
}
