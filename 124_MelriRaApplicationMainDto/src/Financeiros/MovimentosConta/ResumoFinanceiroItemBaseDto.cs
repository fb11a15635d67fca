/*
 * Holds one summary entry's type, description and credit, debit and total amounts, with Total
 * stored rather than derived from the other two.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Financeiros.MovimentosConta
{
    public class ResumoFinanceiroItemBaseDto
    {
        /// <summary>
        /// Defaults to an empty string, so a new entry's text reads as empty instead of null.
        /// </summary>
        private string tipo = string.Empty;
        public string Tipo { get { return this.tipo; } set { this.tipo = value; } }

        private string descricao = string.Empty;
        public string Descricao { get { return this.descricao; } set { this.descricao = value; } }

        public decimal Credito { get; set; }
        public decimal Debito { get; set; }
        public decimal Total { get; set; }
    }
}
