/*
 * DTO holding a single description, with a null-object subtype whose Descricao always reads empty;
 * KnownType registers that subtype for serialization.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.MateriaisAro
{
    [KnownType(typeof(MaterialAroDtoNull))]
    public class MaterialAroDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
    }

    public class MaterialAroDtoNull : MaterialAroDto
    {
        public override string Descricao => string.Empty;
    }
}
