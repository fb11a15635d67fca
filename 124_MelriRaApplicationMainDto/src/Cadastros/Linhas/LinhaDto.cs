/*
 * Product line data-transfer object, holding a description that also serves as its display text,
 * with a null subclass whose reads return empty, false or minimum values.
 */
using NullGuard;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Linhas
{
    [NullGuard(ValidationFlags.All)]
    [KnownType(typeof(LinhaDtoNull))]
    public class LinhaDto : EntityDto
    {
        private string _descricao = string.Empty;

        public virtual string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        public override string ToText
        {
            get { return Descricao; }
        }
    }

    /// <summary>
    /// Only getters are overridden, so set values land in the base fields but are never read back
    /// through this type.
    /// </summary>
    public class LinhaDtoNull : LinhaDto
    {
        public override string Descricao
        {
            get { return string.Empty; }
        }

        public override string Id
        {
            get { return string.Empty; }
        }

        public override bool Ativo
        {
            get { return false; }
        }

        public override System.DateTime DataInclusao
        {
            get { return System.DateTime.MinValue; }
        }

        public override System.TimeSpan Versao
        {
            get { return System.TimeSpan.Zero; }
        }
    }
}
