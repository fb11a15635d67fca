/*
 * Holds one financial installment row; Crm_crcp decides its side, and PagarReceberLista maps P
 * rows to payments and R rows to receipts.
 */
using System;

namespace TalriBex.ServicesSic.Objects.PagarReceber
{
    public class Parcela
    {
        public int Cli_idinterno { get; set; }
        public string Crm_nrdoc { get; set; }
        public string Crm_parcela { get; set; }
        public DateTime Crm_dtdoc { get; set; }
        public DateTime Crm_dtvencto { get; set; }
        public DateTime Crm_dtrecebto { get; set; }
        public decimal Crm_valor { get; set; }
        public decimal Crm_valorreceb { get; set; }
        public decimal Crm_valor_areceb { get; set; }
        public string Crm_crcp { get; set; }
        public string Fpa_descrabreviada { get; set; }
        public string Bca_codigo { get; set; }

        /// <summary>
        /// The comparison is exact and case-sensitive, so a lowercase p or padded text matches
        /// neither side, and a null Crm_crcp throws NullReferenceException.
        /// </summary>
        public bool IsPagar => Crm_crcp.Equals("P");
        public bool IsReceber => Crm_crcp.Equals("R");

        public override string ToString()
        {
            return $"Cliente: {Cli_idinterno} - Tipo: {Crm_crcp} - Valor: {Crm_valor:c2}";
        }
    }
}
