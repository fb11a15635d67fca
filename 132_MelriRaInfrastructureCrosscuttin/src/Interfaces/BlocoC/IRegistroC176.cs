using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Last-entry data used for ST reimbursement. COD_MOD_ULT_E is 2 characters and SER_ULT_E 3.
    /// The quantity carries three decimals and the unit values two. COD_PART_ULT_E, at up to 60
    /// characters, is meant to match record 0150.
    /// </summary>
    public interface IRegistroC176 : IRegistro
    {
        /// <summary>
        /// Código do modelo do documento emitido anteriormente, com base no item 3.1.1
        /// </summary>
        [Field(1, 2)]
        string COD_MOD_ULT_E { get; set; }

        /// <summary>
        /// Número do documento fiscal
        /// </summary>
        [Field(2)]
        int NUM_DOC_ULT_E { get; set; }

        /// <summary>
        /// Série do documento fiscal
        /// </summary>
        [Field(3, 3)]
        string SER_ULT_E { get; set; }

        /// <summary>
        /// Data da emissão do documento fiscal
        /// </summary>
        [Field(4)]
        DateTime DT_ULT_E { get; set; }

        /// <summary>
        /// Código de participante (campo 02 do Registro 0150) do emitente
        /// do documento fiscal
        /// </summary>
        [Field(5, 60)]
        string COD_PART_ULT_E { get; set; }

        /// <summary>
        /// Quantidade do item constante no documento fiscal
        /// </summary>
        [Field(6, Decimals = 3)]
        decimal QUANT_ULT_E { get; set; }

        /// <summary>
        /// Valor unitário do item constante no documento fiscal
        /// </summary>
        [Field(7, Decimals:2)]
        decimal VL_UNIT_ULT_E { get; set; }

        /// <summary>
        /// Valor unitário da Base de Cálculo da ST do ICMS constante
        /// no documento fiscal
        /// </summary>
        [Field(8, Decimals:2)]
        decimal VL_UNIT_BC_ST { get; set; }
    }
}
