/*
 * Holds one account movement with separate debit and credit amounts, two dates and a document
 * number, linked to an account through Bca_codigo.
 */
using System;

namespace TalriBex.ServicesSic.Objects.PagarReceber
{
    public class MovimentoConta
    {
        public string Bca_codigo { get; set; }
        public string Bcm_nrdoc { get; set; }
        public DateTime Bcm_data { get; set; }
        public DateTime Bcm_dtmov { get; set; }
        public string Bcm_emissor { get; set; }
        public decimal Bcm_debito { get; set; }
        public decimal Bcm_credito { get; set; }
        public string Norigem { get; set; }
    }
}
