/*
 * Holds one Pecascha line of a Chamado, with quantity, unit value, discount, surcharge and Total
 * stored as given and never recomputed.
 */
using System.Linq;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class Pecascha
    {
        private string _codigo;
        public string Numero { get; set; }

        /// <summary>
        /// Digits-only codes are rewritten through ToInt and back to text, so "007" can become "7".
        /// Other codes stay as given, and a null value throws in All.
        /// </summary>
        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value.All(char.IsDigit) ? value.ToInt().ToString() : value; }
        }

        public string Barras { get; set; }

        public string Und { get; set; }

        public string Grade_Vendida { get; set; }

        public double Valor_Unitario { get; set; }

        public double Desconto_Total { get; set; }

        public double Acrescimo_Total { get; set; }

        public double Total { get; set; }

        public string Serie { get; set; }

        public double Quantia { get; set; }

        public bool Cancelado { get; set; }

        public int IdMovimentacao { get; set; }
    }
}
