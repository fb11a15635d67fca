/*
 * Labour settings entity with an unproductive-hours percentage, paid rest days, an hour/minute
 * duration and a headcount.
 */
namespace MelriRa.Application.Main.Dto.Industrias.MaosObra
{
    using System.Runtime.Serialization;

    [KnownType(typeof(MaoObraDtoNull))]
    public class MaoObraDto : EntityBaseDto
    {
        public virtual decimal PercentualHorasImprodutivas { get; set; }

        public virtual int DiasDescansoRemunerado { get; set; }

        public virtual int Hora { get; set; }

        public virtual int Minuto { get; set; }

        /// <summary>
        /// Not virtual, unlike the other members, so MaoObraDtoNull cannot override it.
        /// </summary>
        public int NumeroFuncionarios { get; set; }
    }
}
