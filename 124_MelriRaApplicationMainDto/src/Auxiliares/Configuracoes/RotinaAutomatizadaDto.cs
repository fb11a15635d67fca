/*
 * Holds the switch and three times of day for the reserved-quantity adjustment routine, plus a
 * null-object subclass whose getters return false and DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    /// <summary>
    /// KnownType lets DataContractSerializer accept a RotinaAutomatizadaDtoNull where this base
    /// type is declared.
    /// </summary>
    [KnownType(typeof(RotinaAutomatizadaDtoNull))]
    public class RotinaAutomatizadaDto
    {
        public virtual bool ExecutarAjustarQuantidadeReservada { get; set; }
        public virtual DateTime HorarioAjustarQuantidadeReservada { get; set; } = DateTime.MinValue;
        public virtual DateTime SegundoHorarioAjustarQuantidadeReservada { get; set; } = DateTime.MinValue;
        public virtual DateTime TerceiroHorarioAjustarQuantidadeReservada { get; set; } = DateTime.MinValue;
    }

    public class RotinaAutomatizadaDtoNull : RotinaAutomatizadaDto
    {
        /// <summary>
        /// Only getters are overridden; inherited setters still store values, but reads here ignore
        /// them.
        /// </summary>
        public override bool ExecutarAjustarQuantidadeReservada => false;
        public override DateTime HorarioAjustarQuantidadeReservada => DateTime.MinValue;
        public override DateTime SegundoHorarioAjustarQuantidadeReservada => DateTime.MinValue;
        public override DateTime TerceiroHorarioAjustarQuantidadeReservada => DateTime.MinValue;
    }
}
