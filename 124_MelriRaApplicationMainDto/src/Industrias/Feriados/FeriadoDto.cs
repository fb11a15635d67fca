/*
 * Holds a holiday period for IFeriado. Both dates default to the current day. KnownType lets
 * serializers accept FeriadoDtoNull where a FeriadoDto is expected.
 */
namespace MelriRa.Application.Main.Dto.Industrias.Feriados
{
    using System;
    using System.Runtime.Serialization;
    using MelriRa.Infrastructure.Crosscutting.Model.Industrias;

    [KnownType(typeof(FeriadoDtoNull))]
    public class FeriadoDto : EntityDto, IFeriado
    {
        public virtual string Descricao { get; set; } = string.Empty;

        public virtual DateTime DataInicial { get; set; } = DateTime.Today;

        public virtual DateTime DataFinal { get; set; } = DateTime.Today;

        public virtual bool Anualmente { get; set; }

        /// <summary>
        /// Joins the description and both dates, formatted day/month/year, with "até" between the
        /// start and end dates.
        /// </summary>
        public override string ToText => $"{this.Descricao} - {this.DataInicial:dd/MM/yyyy} até {this.DataFinal:dd/MM/yyyy}";
    }
}
