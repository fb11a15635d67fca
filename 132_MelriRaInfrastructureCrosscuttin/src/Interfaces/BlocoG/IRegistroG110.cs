using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoG
{
    /// <summary>
    /// Fixed-asset credit period. IND_PER_SAI and ICMS_APROP have only getters, so they are derived
    /// from VL_TRIB_EXP, VL_TOTAL and SOM_PARC. For example, a VL_TRIB_EXP of 600 over a VL_TOTAL
    /// of 1000 gives 0.6, and with a SOM_PARC of 50 that gives an ICMS_APROP of 30. A VL_TOTAL of 0
    /// leaves the ratio undefined.
    /// </summary>
    public interface IRegistroG110 : IRegistro
    {
        /// <summary>
        /// Data inicial do período
        /// </summary>
        [Ordem(2)]
        DateTime DT_INI { get; set; }

        /// <summary>
        /// Data final do período
        /// </summary>
        [Ordem(3)]
        DateTime DT_FIN { get; set; }

        /// <summary>
        /// Saldo inicial de bens do ativo imobilizado no período
        /// </summary>
        [Ordem(4)]
        decimal SALDO_IN_ICMS { get; set; }

        /// <summary>
        /// Somatório das parcelas correspondentes ao ICMS das operações que geraram crédito no período
        /// </summary>
        [Ordem(5)]
        decimal SOM_PARC { get; set; }

        /// <summary>
        /// Valor total do ICMS das operações de exportações, referente aos bens relacionados no registro G125
        /// </summary>
        [Ordem(6)]
        decimal VL_TRIB_EXP { get; set; }

        /// <summary>
        /// Valor total das saídas no período, entendido como SOMA[E110.VL_TOT_DEBITOS, G130.VL_ICMS_OP] – ajustes a débito + ajustes a crédito + estorno de crédito - estorno de débito
        /// </summary>
        [Ordem(7)]
        decimal VL_TOTAL { get; set; }

        /// <summary>
        /// Indicador de percentual de saídas sem o direito a crédito
        /// </summary>
        [Ordem(8)]
        decimal IND_PER_SAI { get; }

        /// <summary>
        /// Parcela do ICMS a ser apropriada, ou parcela do saldo credor do ICMS a ser complementada.
        /// </summary>
        [Ordem(9)]
        decimal ICMS_APROP { get; }

        /// <summary>
        /// Somatório das parcelas do ICMS decorrentes de outros créditos que foram objeto do
        /// ressarcimento no período em virtude da saída ser com isenção ou não-incidência ou ter decorrido
        /// de exportação.
        /// </summary>
        [Ordem(10)]
        decimal SOM_ICMS_OC { get; set; }

        /// <summary>
        /// This list has only a getter, so entries go through AdicionarRegistroG125.
        /// </summary>
        [Ordem(11)]
        List<IRegistroG125> RegistroG125 { get; }
        IRegistroG125 CriarRegistroG125();
        void AdicionarRegistroG125(IRegistroG125 registroG125);
    }
}
