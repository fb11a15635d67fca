/*
 * Carries a start date, an end date and a stop-sales flag for a period request; both dates start
 * at DateTime.MinValue.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using ProtoBuf;
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto
{
    public class EnviarQuartosHunitPeriodoDto : EntityDto
    {
        public virtual DateTime DataInicial { get; set; } = DateTime.MinValue;
        public virtual DateTime DataFinal { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Defaults to true, so a new request asks to stop sales unless it is set to false.
        /// </summary>
        public virtual bool PararVendas { get; set; } = true;
    }
}
