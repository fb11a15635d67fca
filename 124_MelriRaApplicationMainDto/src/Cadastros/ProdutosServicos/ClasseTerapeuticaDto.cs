/*
 * Carries a code and a description, plus a null variant that always reads 0 and an empty string;
 * the KnownType attribute lets the serializer accept that variant in place of the base.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [KnownType(typeof(ClasseTerapeuticaDtoNull))]
    public class ClasseTerapeuticaDto
    {
        public virtual int Codigo { get; set; }

        public virtual string Descricao
        {
            get { return _descricao; }
            // Null is rejected, so together with the empty-string default the description is never
            // null.
            set { _descricao = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        private string _descricao = string.Empty;
    }

    public class ClasseTerapeuticaDtoNull : ClasseTerapeuticaDto
    {
        public override int Codigo => 0;

        /// <summary>
        /// The inherited setter still runs its null check, but this getter ignores whatever it
        /// stored.
        /// </summary>
        public override string Descricao => string.Empty;
    }
}
