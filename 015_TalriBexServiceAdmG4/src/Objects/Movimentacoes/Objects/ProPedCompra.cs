/*
 * Holds one ProPedCompra line: ordered, delivered and remaining quantities as doubles, grade text
 * in Grade_X, Grade_Y and three quantity strings, and unit, total, Ipi, discount and surcharge
 * values. All of these are independent settable fields, so Qtd_Sal is not derived here from
 * Qtd_Ped and Qtd_Ent.
 */
using System.Linq;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class ProPedCompra
    {
        private string _codigo;
        public string Numero { get; set; }

        public int Item { get; set; }

        /// <summary>
        /// Digits-only codes are passed through ToInt and back to text, which drops leading zeros
        /// ("0012" becomes "12"). Mixed codes are kept as given, and null throws in All.
        /// </summary>
        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value.All(char.IsDigit) ? value.ToInt().ToString() : value; }
        }

        public string Barras { get; set; }

        public string Und { get; set; }

        public string Grade_X { get; set; }

        public string Grade_Y { get; set; }

        public string Grade_Qua_Ped { get; set; }

        public string Grade_Qua_Ent { get; set; }

        public string Grade_Qua_Sal { get; set; }

        public double Valor_Unitario { get; set; }

        public double Valor_Total { get; set; }

        public double Valor_Ipi { get; set; }

        public double Desconto { get; set; }

        public double Acrescimo { get; set; }

        public double Valor_Tot_Pro { get; set; }

        public string Fornecedor { get; set; }

        public double Qtd_Ped { get; set; }

        public double Qtd_Ent { get; set; }

        public double Qtd_Sal { get; set; }

        public double Ali_Ipi { get; set; }

        public double Lucro { get; set; }

        public string Obs { get; set; }

        public double Desconto_Total { get; set; }

        public double Acrescimo_Total { get; set; }

        public int IdMovimentacao { get; set; }
    }
}
