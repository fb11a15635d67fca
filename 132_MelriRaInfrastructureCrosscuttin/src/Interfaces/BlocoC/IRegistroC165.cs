using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Transport data for fuel shipments. HORA is a DateTime, but the Time data type exports only
    /// its time part as hh:mm, so the date portion is never written. TEMPER is nullable and may be
    /// omitted. COD_AUT is limited to 6 characters, NR_PASSE to 11 and CPF to 11 digits. Weights
    /// carry three decimals.
    /// </summary>
    public interface IRegistroC165 : IRegistro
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
        /// Código da Autorização de Uso da EFD para a Unidade da Federação de destino
        /// </summary>
        [Field(3, 6)]
        string COD_AUT { get; set; }

        /// <summary>
        /// Número do Passe de Entrada/Pedágio, segundo modelo oficialmente adotado pela Unidade da Federação de origem
        /// </summary>
        [Field(4, 11)]
        string NR_PASSE { get; set; }

        /// <summary>
        /// Hora da saída do veículo do estabelecimento (formato hh:mm)
        /// </summary>
        [Field(5, DataType.Time)]
        DateTime HORA { get; set; }

        /// <summary>
        /// Temperatura em graus Celsius aferida na saída do veículo do estabelecimento
        /// </summary>
        [Field(6, 2, Decimals = 2)]
        decimal? TEMPER { get; set; }

        /// <summary>
        /// Quantidade de volumes transportados
        /// </summary>
        [Field(7)]
        int QTD_VOL { get; set; }

        /// <summary>
        /// Peso bruto dos volumes transportados (em quilogramas)
        /// </summary>
        [Field(8, Decimals:3)]
        decimal PESO_BRT { get; set; }

        /// <summary>
        /// Peso líquido dos volumes transportados (em quilogramas)
        /// </summary>
        [Field(9, Decimals:3)]
        decimal PESO_LIQ { get; set; }

        /// <summary>
        /// Nome do Motorista do veículo
        /// </summary>
        [Field(10, 60)]
        string NOM_MOT { get; set; }

        /// <summary>
        /// CPF do Motorista
        /// </summary>
        [Field(11, 11)]
        string CPF { get; set; }

        /// <summary>
        /// Sigla da Unidade da Federação do veículo, conforme a tabela do IBGE
        /// </summary>
        [Field(12, 2)]
        string UF_ID { get; set; }
    }
}
