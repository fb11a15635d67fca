using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE
{
    /// <summary>
    /// IPI balance. Per the field notes, only one of VL_SC_IPI and VL_SD_IPI is positive. For
    /// example, a prior balance of 10 plus credits of 50 against debits of 100 gives a VL_SD_IPI of
    /// 40 and a VL_SC_IPI of 0.
    /// </summary>
    public interface IRegistroE520 : IRegistro
    {
        /// <summary>
        /// Valor do Saldo Credor do Período Anterior.
        /// </summary>
        [Ordem(2)]
        decimal VL_SD_ANT_IPI { get; set; }

        /// <summary>
        /// Total dos Débitos por Saídas com Débito do Imposto.
        /// </summary>
        [Ordem(3)]
        decimal VL_DEB_IPI { get; set; }

        /// <summary>
        /// Total dos Créditos por Entradas com Crédito do Imposto.
        /// </summary>
        [Ordem(4)]
        decimal VL_CRED_IPI { get; set; }

        /// <summary>
        /// Outros Débitos por Créditos Presumidos, Ajustes, Estorno de Créditos e Deduções.
        /// </summary>
        [Ordem(5)]
        decimal VL_OD_IPI { get; set; }

        /// <summary>
        /// Outros Créditos.
        /// </summary>
        [Ordem(6)]
        decimal VL_OC_IPI { get; set; }

        /// <summary>
        /// Valor do Saldo Credor a Transportar para o Período Seguinte (VL_SD_ANT_IPI + VL_CRED_IPI + VL_OC_IPI - DEB_ESP_IPI)
        /// </summary>
        [Ordem(7)]
        decimal VL_SC_IPI { get; set; }

        /// <summary>
        /// Valor do Saldo Devedor do IPI a Pagar (VL_DEB_IPI + VL_OD_IPI - (VL_SD_ANT_IPI + VL_CRED_IPI + VL_OC_IPI))
        /// </summary>
        [Ordem(8)]
        decimal VL_SD_IPI { get; set; }
    }
}
