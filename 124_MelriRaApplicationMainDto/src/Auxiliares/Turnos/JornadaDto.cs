/*
 * Describes a period with opening and closing times and a list of BicoJornadaDto entries that hold
 * tank, pump, product and start and end Encerrante values. JornadaDtoNull overrides getters with
 * neutral values, and KnownType lets DataContractSerializer carry that subtype where a JornadaDto
 * is declared.
 */
using NullGuard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Turnos
{
    [KnownType(typeof(JornadaDtoNull))]
    public class JornadaDto : EntityDto
    {
        public virtual IEnumerable<BicoJornadaDto> Bicos { get; set; } = Enumerable.Empty<BicoJornadaDto>();
        /// <summary>
        /// With the default DataHoraFechamento, a period that has not been closed shows
        /// DateTime.MinValue as its closing time.
        /// </summary>
        public override string ToText => $"Abertura: {DataHoraAbertura} fechamento: {DataHoraFechamento}";
        public virtual DateTime DataHoraAbertura { get; set; } = DateTime.Now;
        public virtual DateTime DataHoraFechamento { get; set; } = DateTime.MinValue;
    }

    public class BicoJornadaDto
    {
        public int NumeroTanque { get; set; }
        public int NumeroBomba { get; set; }
        public string BicoReferencia { get; set; } = string.Empty;
        public int Numero { get; set; }
        public string Combustivel { get; set; } = string.Empty;
        public decimal EncerranteInicial { get; set; }
        public decimal EncerranteFinal { get; set; }
    }
    public class JornadaDtoNull : JornadaDto
    {
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override DateTime DataHoraAbertura => DateTime.MinValue;
        public override DateTime DataHoraFechamento => DateTime.MinValue;
        /// <summary>
        /// Only the getter is overridden. A value assigned to Bicos is kept by the base
        /// auto-property, but every read returns an empty sequence.
        /// </summary>
        public override IEnumerable<BicoJornadaDto> Bicos => Enumerable.Empty<BicoJornadaDto>();
    }
}
