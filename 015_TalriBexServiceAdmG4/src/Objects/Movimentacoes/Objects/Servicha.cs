/*
 * Holds one Servicha line of a Chamado, with quantity, unit value, discount, surcharge, Total,
 * Setor and Tecnico stored as given.
 */
using System.Linq;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class Servicha
    {
        private string _codigo;
        public string Numero { get; set; }

        /// <summary>
        /// Codes made only of digits go through ToInt and back to text, so leading zeros drop out.
        /// Other codes are kept unchanged, and null throws in All.
        /// </summary>
        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value.All(char.IsDigit) ? value.ToInt().ToString() : value; }
        }

        public string Barras { get; set; }

        public string Qtd_Und { get; set; }

        public double Valor_Unitario { get; set; }

        public double Desconto_Total { get; set; }

        public double Acrescimo_Total { get; set; }

        public double Total { get; set; }

        public int Setor { get; set; }

        public string Tecnico { get; set; }

        public string Observacoes { get; set; }

        public double Qtd { get; set; }

        public bool Cancelado { get; set; }

        public int IdMovimentacao { get; set; }
    }
}
