/*
 * Competence adjustment: a year-month held as DateTime, with the IBS and CBS values for that
 * month.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    public interface IAjusteDeCompetencia
    {
        DateTime AnoMesCompetencia { get; }

        decimal ValorIbsCompetencia { get; }

        decimal ValorCbsCompetencia { get; }
    }
}
