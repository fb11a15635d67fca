/*
 * Represents an absent closing: every total, the grand total and Observacao read as zero or empty
 * whatever is assigned, and only DataHoraFechamento stays writable.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    public class FechamentoMobileDtoNull : FechamentoMobileDto
    {
        /// <summary>
        /// The base constructor already calls the overridden DataHoraFechamento setter, which
        /// stores the MinValue text in this class's field, so this assignment repeats the same
        /// value.
        /// </summary>
        public FechamentoMobileDtoNull()
        {
            DateTime dataHoraFechamento = DateTime.MinValue;
            this.DataHoraFechamento = dataHoraFechamento.ToString("dd/MM/yyyy HH:mm");
        }

        /// <summary>
        /// These overrides replace only the getters. Assigning a total still runs the base
        /// auto-property setter, but reads here ignore that stored value and return zero.
        /// </summary>
        [DataMember]
        public override decimal TotalEspecie => decimal.Zero;

        [DataMember]
        public override decimal TotalCheque => decimal.Zero;

        [DataMember]
        public override decimal TotalCartao => decimal.Zero;

        [DataMember]
        public override decimal TotalVale => decimal.Zero;

        [DataMember]
        public override decimal TotalValePresente => decimal.Zero;

        [DataMember]
        public override decimal TotalCarteirasDigitais => decimal.Zero;

        [DataMember]
        public override decimal TotalOutrasEspecies => decimal.Zero;

        [DataMember]
        public override decimal TotalDepositoBancario => decimal.Zero;

        [DataMember]
        public override decimal TotalTed => decimal.Zero;

        [DataMember]
        public override decimal TotalDoc => decimal.Zero;

        [DataMember]
        public override decimal TotalPrazo => decimal.Zero;

        [DataMember]
        public override decimal TotalCreditoLoja => decimal.Zero;

        [DataMember]
        public override decimal Total => decimal.Zero;

        private string dataHoraFechamento;
        [DataMember]
        public override string DataHoraFechamento
        {
            get { return this.dataHoraFechamento; }
            set { this.dataHoraFechamento = value; }
        }

        [DataMember]
        public override string Observacao => string.Empty;
    }
}
