/*
 * Declares one GNRE payment entry. It has three DateTime fields: payment, due and reference month.
 * The reference month is stored as a full DateTime, so callers choose the day part.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro55 : IRegistro
    {
        string Cnpj { get; set; }
        string InscricaoEstadual { get; set; }
        /// <summary>
        /// Bank, agency and number of the guide are strings, so leading zeros are kept.
        /// </summary>
        DateTime DataDaGnre { get; set; }
        string UnidadeDaFederacaoDoSubstituto { get; set; }
        string UnidadeDaFederacaoFavorecida { get; set; }
        string BancoGnre { get; set; }
        string AgenciaGnre { get; set; }
        string NumeroGnre { get; set; }
        decimal ValorGnre { get; set; }
        DateTime DataVencimento { get; set; }
        DateTime MesEAnoDeReferencia { get; set; }
        string NumeroDoConvenioOuProtocoloMercadoria { get; set; }
    }
}
