using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Transport data for a goods document. VEIC_ID is 7 characters long and UF_ID 2. Both weights
    /// use three decimals, so 12.5 kg is written as 12.500. COD_PART is meant to match a
    /// participant code from record 0150.
    /// </summary>
    public interface IRegistroC160 : IRegistro
    {
        /// <summary>
        /// Código do participante (campo 02 do Registro 0150)
        /// </summary>
        [Field(1)]
        string COD_PART { get; set; }

        /// <summary>
        /// Placa de Identificação do veículo automotor
        /// </summary>
        [Field(2, 7)]
        string VEIC_ID { get; set; }

        /// <summary>
        /// Quantidade de volumes transportados
        /// </summary>
        [Field(3)]
        int QTD_VOL { get; set; }

        /// <summary>
        /// Peso bruto dos volumes transportados (em quilogramas)
        /// </summary>
        [Field(4, Decimals:3)]
        decimal PESO_BRT { get; set; }

        /// <summary>
        /// Peso líquido dos volumes transportados (em quilogramas)
        /// </summary>
        [Field(5, Decimals:3)]
        decimal PESO_LIQ { get; set; }

        /// <summary>
        /// Sigla da Unidade da Federação do veículo
        /// </summary>
        [Field(6, 2)]
        string UF_ID { get; set; }
    }
}
