/*
 * Describes a closing for mobile clients as twelve per-payment-type totals, a derived grand total,
 * a closing timestamp held as text, and a note. All members are virtual so that
 * FechamentoMobileDtoNull, registered as a known type, can stand in for a missing closing with
 * fixed zero values.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    /// <summary>
    /// KnownType lets a DataContractSerializer accept a FechamentoMobileDtoNull instance where this
    /// base type is declared.
    /// </summary>
    [KnownType(typeof(FechamentoMobileDtoNull))]
    public class FechamentoMobileDto
    {
        public FechamentoMobileDto()
        {
            // MinValue formatted this way gives 01/01/0001 00:00, but '/' and ':' take the current
            // culture's separators, so the text can differ per machine.
            DateTime dataHoraFechamento = DateTime.MinValue;
            this.DataHoraFechamento = dataHoraFechamento.ToString("dd/MM/yyyy HH:mm");
            this.Observacao = string.Empty;
        }

        [DataMember]
        public virtual decimal TotalEspecie { get; set; }

        [DataMember]
        public virtual decimal TotalCheque { get; set; }

        [DataMember]
        public virtual decimal TotalCartao { get; set; }

        [DataMember]
        public virtual decimal TotalVale { get; set; }

        [DataMember]
        public virtual decimal TotalValePresente { get; set; }

        [DataMember]
        public virtual decimal TotalCarteirasDigitais { get; set; }

        [DataMember]
        public virtual decimal TotalOutrasEspecies { get; set; }

        [DataMember]
        public virtual decimal TotalDepositoBancario { get; set; }

        [DataMember]
        public virtual decimal TotalTed { get; set; }

        [DataMember]
        public virtual decimal TotalDoc { get; set; }

        [DataMember]
        public virtual decimal TotalPrazo { get; set; }

        [DataMember]
        public virtual decimal TotalCreditoLoja { get; set; }

        /// <summary>
        /// Sums all twelve totals on every read, so TotalEspecie 100.50 and TotalCartao 49.50 with
        /// the rest zero give 150.00. Decimal addition throws OverflowException rather than
        /// wrapping.
        /// </summary>
        [DataMember]
        public virtual decimal Total =>
            ((((((((((this.TotalEspecie + this.TotalCheque) + this.TotalCartao) + this.TotalVale)
                + this.TotalValePresente) + this.TotalCarteirasDigitais) + this.TotalOutrasEspecies)
                + this.TotalDepositoBancario) + this.TotalCreditoLoja) + this.TotalTed) + this.TotalDoc)
                + this.TotalPrazo;

        private string dataHoraFechamento;
        [DataMember]
        public virtual string DataHoraFechamento
        {
            get { return this.dataHoraFechamento; }
            set { this.dataHoraFechamento = value; }
        }

        private string observacao;
        [DataMember]
        public virtual string Observacao
        {
            get { return this.observacao; }
            set { this.observacao = value; }
        }
    }
}
