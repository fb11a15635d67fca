/*
 * Holds a listing's warranty type, duration and duration unit; GarantiaAnuncioDtoNull overrides
 * every getter to return empty or zero regardless of what is assigned.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Shopees
{
    [KnownType(typeof(GarantiaAnuncioDtoNull))]
    public class GarantiaAnuncioDto
    {
        public virtual string TipoGarantia { get; set; } = string.Empty;
        public virtual int TempoGarantia { get; set; }

        public virtual string TipoTempoGarantia { get; set; } = string.Empty;
    }

    public class GarantiaAnuncioDtoNull : GarantiaAnuncioDto
    {
        public override string TipoGarantia => string.Empty;
        public override int TempoGarantia => 0;

        public override string TipoTempoGarantia => string.Empty;
    }
}
