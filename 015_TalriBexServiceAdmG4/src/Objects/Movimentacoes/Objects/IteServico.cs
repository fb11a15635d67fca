/*
 * Holds one service line as a plain property bag, and Vendas collects these through ItensServicos.
 * It carries the same five key fields as Vendas (Nota, Modelo, Serie, SubSerie, Origem), plus Item
 * and IdMovimentacao, alongside amounts and ISS, IRRF, ISSQN, PIS and COFINS values.
 * IteServico_Ecf copies most of these values in its transform method. Only Codigo does any work on
 * assignment, and every other member stores exactly what it is given.
 */
using TalriBex.Framework.Helpers;
using System;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class IteServico
    {
        /// <summary>
        /// Backing field for Codigo; it stays null until the setter first runs.
        /// </summary>
        private string _codigo;

        public string Nota { get; set; }
        public string Modelo { get; set; }
        public string Serie { get; set; }
        public string SubSerie { get; set; }
        public string Origem { get; set; }
        public int Item { get; set; }

        public string Codigo
        {
            get
            {
                return _codigo;
            }
            set
            {
                // A value made only of digits is converted by ToInt and printed back with
                // int.ToString, which never writes leading zeros, so a digits-only code loses
                // them. A value with any other character, such as "AB-7", is kept as given.
                // char.IsDigit accepts any Unicode decimal digit, not only 0–9. An empty string
                // passes All, because there are no characters to fail, so it also goes to ToInt. A
                // null value makes All throw ArgumentNullException.
                _codigo = value.All(char.IsDigit) ? value.ToInt().ToString() : value;
            }
        }

        public string Cfop { get; set; }
        public string Descricao { get; set; }
        public string Und { get; set; }
        public string Qtd_Und { get; set; }
        public double Valor_Unitario { get; set; }
        public double Desconto { get; set; }
        public double Acrescimo { get; set; }
        public double Valor_Iss { get; set; }
        public double Valor_Irrf { get; set; }
        public double Valor_Total { get; set; }
        public bool Cancelada { get; set; }
        public string Tecnico { get; set; }
        public DateTime Data_Saida { get; set; }
        public string Observacoes { get; set; }
        public double Qtd { get; set; }
        public double Aliq_Iss { get; set; }
        public double Aliq_Irrf { get; set; }
        public string TipoIssqn { get; set; }
        public double Issqn_Aliq { get; set; }
        public double Issqn_Base { get; set; }
        public double Tot_Issqn { get; set; }
        public string Pis_St { get; set; }
        public double Pis_Base { get; set; }
        public double Pis_Aliq { get; set; }
        public double Tot_Pis { get; set; }
        public double Pis_Sub_Base { get; set; }
        public double Pis_Sub_Aliq { get; set; }
        public double Tot_Pis_Sub { get; set; }
        public string Cofins_St { get; set; }
        public double Cofins_Base { get; set; }
        public double Cofins_Aliq { get; set; }
        public double Tot_Cofins { get; set; }
        public double Cofins_Sub_Base { get; set; }
        public double Cofins_Sub_Aliq { get; set; }
        public double Tot_Cofins_Sub { get; set; }
        public double Pis_Valor_Bc { get; set; }
        public double Cofins_Valor_Bc { get; set; }
        public double Desconto_Total { get; set; }
        public double Acrescimo_Total { get; set; }
        public double Tot_Trib { get; set; }
        public string Codigo_Enquadramento_Ipi { get; set; }
        public int IdMovimentacao { get; set; }
    }
}
