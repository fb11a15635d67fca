/*
 * Data contract for one fuel dispensing record in a report, with nozzle, volume, price and amount
 * figures plus text fields. Unlike AbastecimentoRelatorioDto, it stores SituacaoAbastecimento as
 * plain text instead of deriving it from a status.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    [DataContract]
    public class AbastecimentoDto
    {
        [DataMember]
        public int NumeroDoBicoNoSoftware { get; set; }

        [DataMember]
        public decimal Litros { get; set; }

        [DataMember]
        public decimal EncerranteInicial { get; set; }

        [DataMember]
        public decimal EncerranteFinal { get; set; }

        [DataMember]
        public decimal Preco { get; set; }

        [DataMember]
        public decimal Total { get; set; }

        /// <summary>
        /// String members start as string.Empty, so they are never null on a new instance.
        /// </summary>
        [DataMember]
        public string Combustivel { get; set; } = string.Empty;

        /// <summary>
        /// An unset timestamp reads as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime DataHora { get; set; } = DateTime.MinValue;

        [DataMember]
        public string SituacaoAbastecimento { get; set; } = string.Empty;

        [DataMember]
        public string Usuario { get; set; } = string.Empty;
    }
}
