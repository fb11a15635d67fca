/*
 * Describes one scheduled procedure: when it is due, whether it was done, and when it was run. The
 * Cor property turns those flags into a display colour, and ExecucaoDtoNull returns fixed empty or
 * false values for a missing entry.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Internacoes
{
    [KnownType(typeof(ExecucaoDtoNull))]
    public class ExecucaoDto
    {
        public virtual string Controle { get; set; } = string.Empty;
        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
        public virtual string ResumoProcedimento { get; set; } = string.Empty;
        public virtual bool Realizado { get; set; }
        public virtual bool QuandoNecessario { get; set; }
        public virtual DateTime DataHoraExecucao { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Yields "Sim" or "Não" for display.
        /// </summary>
        public virtual string RealizadoToText => Realizado ? "Sim" : "Não";

        /// <summary>
        /// The checks run in priority order: done, then as-needed, then overdue versus upcoming.
        /// Example: not done, not as-needed, DataHora one hour ago gives "#FF6347"; DataHora
        /// tomorrow gives "#20B2AA".
        /// </summary>
        public string Cor
        {
            get
            {
                if (this.Realizado == true)
                {
                    return "#A9A9A9";
                }
                else
                {
                    if (this.QuandoNecessario == true)
                        return "#94896a";
                    else
                    {
                        // Compares against local time from DateTime.Now, so the same record can
                        // change colour as the clock passes DataHora.
                        if (this.DataHora < System.DateTime.Now)
                            return "#FF6347";
                        else
                            return "#20B2AA";
                    }
                }
            }
        }
    }

    public class ExecucaoDtoNull : ExecucaoDto
    {
        public override string Controle => string.Empty;
        public override DateTime DataHora => DateTime.MinValue;
        public override string ResumoProcedimento => string.Empty;
        public override bool Realizado => false;
        public override bool QuandoNecessario => false;
        public override DateTime DataHoraExecucao => DateTime.MinValue;
        /// <summary>
        /// Gives an empty string, not "Não", so an empty entry shows no text in this column.
        /// </summary>
        public override string RealizadoToText => string.Empty;
    }
}
