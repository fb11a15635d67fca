/*
 * Pairs a treatment-type description DTO with a null subtype registered through KnownType, so
 * either type can be serialized in its place.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.TiposTratamento
{
    [KnownType(typeof(TipoTratamentoDtoNull))]
    public class TipoTratamentoDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
    }

    public class TipoTratamentoDtoNull : TipoTratamentoDto
    {
        /// <summary>
        /// The setter inherited from the base still stores a value, but this getter never returns
        /// it.
        /// </summary>
        public override string Descricao => string.Empty;
    }
}
