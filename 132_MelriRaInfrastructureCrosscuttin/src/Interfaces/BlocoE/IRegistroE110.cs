using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE
{
    /// <summary>
    /// ICMS assessment totals for one E100 period. The saldo fields are meant to come from the
    /// debit and credit totals in this record: VL_SLD_APURADO from the debits, adjustments and
    /// reversals, with the credits and the prior credit balance subtracted, leaving
    /// VL_ICMS_RECOLHER after deductions or VL_SLD_CREDOR_TRANSPORTAR. For example, debits of 1000
    /// against credits of 700 give a VL_SLD_APURADO of 300.
    /// </summary>
    public interface IRegistroE110 : IRegistro
    {
        /// <summary>
        /// Total dos débitos por "Saídas e Prestações com Débito do Imposto"
        /// </summary>
        [Ordem(2)]
        decimal VL_TOT_DEBITOS { get; set; }

        /// <summary>
        /// Total dos ajustes a débito decorrentes do documento fiscal.
        /// </summary>
        [Ordem(3)]
        decimal VL_AJ_DEBITOS { get; set; }

        /// <summary>
        /// Total de "Ajustes “A Débito” – VL_AJ_DEBITOS”
        /// </summary>
        [Ordem(4)]
        decimal VL_TOT_AJ_DEBITOS { get; set; }

        /// <summary>
        /// Total de "Estornos de Créditos – VL_ESTORNOS_CRED
        /// </summary>
        [Ordem(5)]
        decimal VL_ESTORNOS_CRED { get; set; }

        /// <summary>
        /// Total dos créditos por "Entradas e Aquisições com Crédito do Imposto"
        /// </summary>
        [Ordem(6)]
        decimal VL_TOT_CREDITOS { get; set; }

        /// <summary>
        /// Total dos ajustes a crédito decorrentes do documento fiscal.
        /// </summary>
        [Ordem(7)]
        decimal VL_AJ_CREDITOS { get; set; }

        /// <summary>
        /// Total de "Ajustes “A Crédito” – VL_AJ_CREDITOS”.
        /// </summary>
        [Ordem(8)]
        decimal VL_TOT_AJ_CREDITOS { get; set; }

        /// <summary>
        /// Total de "Estornos de Débitos" – VL_ESTORNOS_DEB”.
        /// </summary>
        [Ordem(9)]
        decimal VL_ESTORNOS_DEB { get; set; }

        /// <summary>
        /// "Saldo credor do período anterior”.
        /// </summary>
        [Ordem(10)]
        decimal VL_SLD_CREDOR_ANT { get; set; }

        /// <summary>
        /// "Saldo devedor antes das deduções” “VL_SLD_APURADO”.
        /// </summary>
        [Ordem(11)]
        decimal VL_SLD_APURADO { get; set; }

        /// <summary>
        /// Total de "Deduções” – “VL_TOT_DED”
        /// </summary>
        [Ordem(12)]
        decimal VL_TOT_DED { get; set; }

        /// <summary>
        /// “ICMS a recolher”.
        /// </summary>
        [Ordem(13)]
        decimal VL_ICMS_RECOLHER { get; set; }

        /// <summary>
        /// "Saldo credor a transportar para o próximo período”
        /// </summary>
        [Ordem(14)]
        decimal VL_SLD_CREDOR_TRANSPORTAR { get; set; }

        /// <summary>
        /// “Valores recolhidos ou a recolher, extra-apuração”
        /// </summary>
        [Ordem(15)]
        decimal DEB_ESP { get; set; }

        /// <summary>
        /// Obligations to be paid for this assessment. Their VL_OR amounts relate to
        /// VL_ICMS_RECOLHER and DEB_ESP.
        /// </summary>
        [Ordem(16)]
        List<IRegistroE116> RegistroE116 { get; set; }
        IRegistroE116 CriarRegistroE116();
        void AdicionarRegistroE116(IRegistroE116 registroE116);
    }
}
