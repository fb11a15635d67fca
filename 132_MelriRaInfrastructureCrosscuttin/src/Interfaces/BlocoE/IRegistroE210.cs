using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE
{
    /// <summary>
    /// ICMS ST assessment totals. VL_SLD_DEV_ANT_ST, VL_ICMS_RECOL_ST and
    /// VL_SLD_CRED_ST_TRANSPORTAR are meant to come from the credit and debit totals in this
    /// record. For example, retention of 500 against credits of 200 gives a balance of 300. With no
    /// ST movement, IND_MOV_ST reports that and the amounts can be zero.
    /// </summary>
    public interface IRegistroE210 : IRegistro
    {
        /// <summary>
        /// Indicador de movimento ST.
        /// </summary>
        [Ordem(2)]
        IndicadorDeMovimentoSt IND_MOV_ST { get; set; }

        /// <summary>
        /// "Total de saldo credor do período anterior do ICMS ST a recolher”
        /// </summary>
        [Ordem(3)]
        decimal VL_SLD_CRED_ANT_ST { get; set; }

        /// <summary>
        /// "Total de devolução de mercadorias referente ao ICMS ST”
        /// </summary>
        [Ordem(4)]
        decimal VL_DEVOL_ST { get; set; }

        /// <summary>
        /// "Total de ressarcimentos de ICMS ST"
        /// </summary>
        [Ordem(5)]
        decimal VL_RESSARC_ST { get; set; }

        /// <summary>
        /// "Total de outros créditos de ICMS ST”
        /// </summary>
        [Ordem(6)]
        decimal VL_OUT_CRED_ST { get; set; }

        /// <summary>
        /// "Total de ajustes de créditos de ICMS ST”
        /// </summary>
        [Ordem(7)]
        decimal VL_AJ_CREDITOS_ST { get; set; }

        /// <summary>
        /// "Total de retenção de ICMS ST”
        /// </summary>
        [Ordem(8)]
        decimal VL_RETENCAO_ST { get; set; }

        /// <summary>
        /// "Total de outros débitos de ICMS ST”
        /// </summary>
        [Ordem(9)]
        decimal VL_OUT_DEB_ST { get; set; }

        /// <summary>
        /// "Total de ajustes a débitos de ICMS ST””
        /// </summary>
        [Ordem(10)]
        decimal VL_AJ_DEBITOS_ST { get; set; }

        /// <summary>
        /// "Total de saldo devedor antes das deduções do ICMS ST”
        /// </summary>
        [Ordem(11)]
        decimal VL_SLD_DEV_ANT_ST { get; set; }

        /// <summary>
        /// "Total de deduções do ICMS ST”
        /// </summary>
        [Ordem(12)]
        decimal VL_DEDUCOES_ST { get; set; }

        /// <summary>
        /// "Total de ICMS ST recolher”
        /// </summary>
        [Ordem(13)]
        decimal VL_ICMS_RECOL_ST { get; set; }

        /// <summary>
        /// "Total de saldo credor de ICMS ST a transportar para o próximo período”
        /// </summary>
        [Ordem(14)]
        decimal VL_SLD_CRED_ST_TRANSPORTAR { get; set; }

        /// <summary>
        /// "Valores recolhidos ou a recolher extra-apuração ICMS ST
        /// </summary>
        [Ordem(15)]
        decimal DEB_ESP_ST { get; set; }
    }
}
