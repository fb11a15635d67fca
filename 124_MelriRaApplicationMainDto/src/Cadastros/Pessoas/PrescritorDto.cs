/*
 * Describes a prescriber by document type, number and state (UF). The constructor fills every
 * property with an empty or null-object value. PrescritorDtoNull overrides the getters to always
 * return those same empty values.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof (PrescritorDtoNull))]
    public class PrescritorDto
    {
        [NullGuard(ValidationFlags.NonPublic)]
        public virtual TipoDocumentoPrescritorDto TipoDocumentoPrescritor { get; set; }

        [NullGuard(ValidationFlags.NonPublic)]
        public virtual string Numero { get; set; }

        [NullGuard(ValidationFlags.NonPublic)]
        public virtual UFDto Uf { get; set; }

        public PrescritorDto()
        {
            // These are assigned through the virtual setters. In PrescritorDtoNull the writes land
            // in the inherited storage, while the overridden getters keep returning fresh empty
            // values.
            TipoDocumentoPrescritor = new TipoDocumentoPrescritorDtoNull();
            Numero = string.Empty;
            Uf = new UFDtoNull();
        }
    }

    public class PrescritorDtoNull : PrescritorDto
    {
        public override TipoDocumentoPrescritorDto TipoDocumentoPrescritor
        {
            get { return new TipoDocumentoPrescritorDtoNull(); }
        }

        public override string Numero
        {
            get { return string.Empty; }
        }

        public override UFDto Uf
        {
            get { return new UFDtoNull(); }
        }
    }
}
