/*
 * Holds one payment of an e-commerce order. Its string fields default to empty rather than null.
 * ToText builds a readable summary of the payment, and the IgnoreDataMember attribute keeps it out
 * of data-contract serialization.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Ecommerce
{
    public class PagamentoEcommerceDto
    {
        public string Forma
        {
            get;
            set;
        } = string.Empty;


        public decimal Troco { get; set; }
        public string Autorizacao
        {
            get;
            set;
        } = string.Empty;


        public string Nsu
        {
            get;
            set;
        } = string.Empty;


        public string Bandeira
        {
            get;
            set;
        } = string.Empty;


        public string Numero
        {
            get;
            set;
        } = string.Empty;


        public int Parcelas { get; set; }
        public decimal Juros { get; set; }

        [IgnoreDataMember]
        public string ToText
        {
            get
            {
                // ToText starts from Forma and adds the brand, installments and authorization only
                // when each is set. For example, Forma "Cartão", Bandeira "visa", Parcelas 3 and
                // Autorizacao "123" give "Cartão VISA 3x - Código Autorização 123".
                string text = this.Forma;

                if (!string.IsNullOrEmpty(this.Bandeira))
                {
                    text += string.Format(" {0}", this.Bandeira.ToUpper());
                }

                // Zero or negative Parcelas adds nothing.
                if (this.Parcelas > 0)
                {
                    text += string.Format(" {0}x", this.Parcelas);
                }

                if (!string.IsNullOrEmpty(this.Autorizacao))
                {
                    text += string.Format(" - Código Autorização {0}", this.Autorizacao);
                }

                return text;
            }

        }
    }
}
