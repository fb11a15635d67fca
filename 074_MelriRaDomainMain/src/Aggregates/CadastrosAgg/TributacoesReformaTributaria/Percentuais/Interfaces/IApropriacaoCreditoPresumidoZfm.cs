/*
 * Presumed-credit appropriation record: the year-month of apportionment as a DateTime, a
 * TipoClassificacaoCalculoCreditoPresumido, and the credit calculated over the determined debit
 * balance.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    public interface IApropriacaoCreditoPresumidoZfm
    {
        DateTime AnoMesApuracao { get; }

        TipoClassificacaoCalculoCreditoPresumido TipoClassificacaoCalculoCreditoPresumido { get; }

        decimal ValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado { get; }
    }
}
