/*
 * Purchase invoice item line carrying its invoice's Nota, Modelo, Serie, SubSerie and Fornecedor,
 * along with per-item tax bases, rates and amounts and optional serial entries. Four setters
 * normalise input. Modelo pads to two digits and maps "00" to "01", the same as Compras. Codigo
 * drops leading zeros from all-digit codes. St and Csosn go through RemoverEspacosEmBranco and are
 * left-padded with zeros to four characters when not empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class IteCompras
    {
        /// <summary>
        /// Backing fields for the four normalising setters, each holding the normalised value
        /// rather than the raw input.
        /// </summary>
        private string _codigo;
        private string _modelo;
        private string _st;
        private string _csosn;

        public string Nota { get; set; }

        public string Nome { get; set; }

        public DateTime Data_Emissao { get; set; }

        public string Fornecedor { get; set; }

        public int Item { get; set; }

        public string Modelo
        {
            get { return _modelo; }
            set
            {
                var modelo = value.Replace("'", "");
                // Same rule as Compras.Modelo: "7" becomes "07" and "0" becomes "01", so item
                // lines normalise their model the same way as their header.
                _modelo = modelo.PadLeft(2, '0').Equals("00") ? "01" : modelo.PadLeft(2, '0');
            }
        }
        public string Serie { get; set; }

        public string SubSerie { get; set; }

        public string Codigo
        {
            get { return _codigo; }
            // All-digit codes go through ToInt and back to text, so "000123" becomes "123". Codes
            // with any other character, such as "AB-12", are kept as given.
            set { _codigo = value.All(char.IsDigit) ? value.ToInt().ToString() : value; }
        }

        public string Barras { get; set; }

        public string Cfop { get; set; }

        public string Cf { get; set; }

        public string St
        {
            get { return _st; }
            set
            {
                // Padding applies only when the helper's result is not empty. For example, "60"
                // becomes "0060", while values of four or more characters are kept as they are.
                _st = value.RemoverEspacosEmBranco();

                if (_st.IsNotNullOrEmpty())
                {
                    _st = _st.PadLeft(4, '0');
                }
            }
        }

        public string Und { get; set; }

        public string Grade_X { get; set; }

        public string Grade_Y { get; set; }

        public string Grade_Qua { get; set; }

        public double Valor_Unitario { get; set; }

        public double Valor_Total { get; set; }

        public double Base_Cal_Icms { get; set; }

        public double Valor_Icms { get; set; }

        public double Base_Cal_Icms_Sub { get; set; }

        public double Valor_Icms_Sub { get; set; }

        public double Frete { get; set; }

        public double Seguro { get; set; }

        public double Despesas { get; set; }

        public double Valor_Ipi { get; set; }

        public double Valor_Tot_Pro { get; set; }

        public double Qtd { get; set; }

        public double Aliq_Icms { get; set; }

        public double Aliq_Ipi { get; set; }

        public double Reducao { get; set; }

        public double Margem { get; set; }

        public double Desconto { get; set; }

        public double Acrescimo { get; set; }

        public string Pis_St { get; set; }

        public double Pis_Base { get; set; }

        public double Pis_Aliq { get; set; }

        public double Pis_Sub_Base { get; set; }

        public double Pis_Sub_Aliq { get; set; }

        public string Cofins_St { get; set; }

        public double Cofins_Base { get; set; }

        public double Cofins_Aliq { get; set; }

        public double Cofins_Sub_Base { get; set; }

        public double Cofins_Sub_Aliq { get; set; }

        public double Tot_Pis { get; set; }

        public double Tot_Pis_Sub { get; set; }

        public double Tot_Cofins { get; set; }

        public double Tot_Cofins_Sub { get; set; }

        public string Obs { get; set; }

        public string Ncm { get; set; }

        public double Pis_Valor_Bc { get; set; }

        public double Cofins_Valor_Bc { get; set; }

        public double Pis_Valor_Bc_St { get; set; }

        public double Cofins_Valor_Bc_St { get; set; }

        public double Valor_Iss { get; set; }

        public DateTime Data_Saida { get; set; }

        public double Desconto_Total { get; set; }

        public double Acrescimo_Total { get; set; }

        public string Cst_Ipi { get; set; }
        public int Calc_Pis_Cofins { get; set; }

        public double Base_Icms_Sub_Ret { get; set; }

        public double Valor_Icms_Sub_Ret { get; set; }

        public string Csosn
        {
            get { return _csosn; }
            set
            {
                // Same rule as St: for example "101" becomes "0101", and an empty result is stored
                // without padding.
                _csosn = value.RemoverEspacosEmBranco();

                if (_csosn.IsNotNullOrEmpty())
                {
                    _csosn = _csosn.PadLeft(4, '0');
                }
            }
        }

        public IEnumerable<Seriais_Compra> Seriais { get; set; }

        public int IdMovimentacao { get; set; }
    }
}
