/*
 * Holds a single Descricao string on top of EntityDto. LinhaColunaDtoNull returns fixed empty
 * values for it and for the inherited Id, Ativo, DataInclusao and Versao.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.Dto.Cadastros.Grades
{
    [KnownType(typeof(LinhaColunaDtoNull))]
    public class LinhaColunaDto : EntityDto
    {
        private string _descricao = string.Empty;

        public virtual string Descricao
        {
            get { return _descricao; }
            set { Guard.ArgumentNotNull(value,"value"); _descricao = value; }
        }
    }

    public class LinhaColunaDtoNull : LinhaColunaDto
    {
        /// <summary>
        /// Values assigned through the inherited setters are kept in the base field, but these
        /// overrides never return them.
        /// </summary>
        public override string Descricao
        {
            get { return string.Empty; }
        }

        public override bool Ativo
        {
            get { return false; }
        }

        public override string Id
        {
            get { return string.Empty; }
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
