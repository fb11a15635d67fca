/*
 * Purchase invoice header with totals, freight, carrier and tax amounts, plus its IteCompras lines
 * in ItensProdutos. A few members normalise values as they arrive: Nota is trimmed, and Modelo has
 * apostrophes removed and is padded to two digits. Data_Hora_Saida combines the untyped exit date
 * and time into one DateTime each time it is read.
 */
using System;
using System.Collections.Generic;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class Compras
    {
        string _nota;
        string _modelo;

        public int Id { get; set; }
        public string Nota
        {
            get { return _nota; }
            // Trim is called on the assigned value, so assigning null throws.
            set { _nota = value.Trim(); }
        }
        public DateTime Data_Emissao { get; set; }

        public string Fornecedor { get; set; }

        public string Cfop { get; set; }

        public string Nome { get; set; }

        /// <summary>
        /// Typed as object and only turned into text inside Data_Hora_Saida, together with
        /// Hora_Saida.
        /// </summary>
        public object Data_Saida { get; set; }

        public object Hora_Saida { get; set; }

        public DateTime Data_Hora_Saida
        {
            get
            {
                // A DateTime Data_Saida is printed as day-month-year, while a string is inserted
                // unchanged, since format specifiers only apply to IFormattable values. The time
                // text follows after a space, and the combined text goes through the ToDateTime
                // helper. With no Data_Saida, DateTime.MinValue is returned.
                return Data_Saida.IsNotNull() ? string.Format("{0:dd-MM-yyy} {1}", Data_Saida, Hora_Saida).ToDateTime() : DateTime.MinValue;
            }
        }

        public string Modelo
        {
            get { return _modelo; }
            set
            {
                var modelo = value.Replace("'", "");
                // Examples: "1" becomes "01" and "55" stays "55". "0" pads to "00", which is
                // replaced by "01". "'5'" loses its apostrophes and becomes "05". Values longer
                // than two characters are not truncated.
                _modelo = modelo.PadLeft(2, '0').Equals("00") ? "01" : modelo.PadLeft(2, '0');
            }
        }
        public string Serie { get; set; }

        public string SubSerie { get; set; }

        public string Natureza { get; set; }

        public string Pedido { get; set; }

        public DateTime DataPedido { get; set; }

        public string Ie_Substituto { get; set; }

        public string Observacoes { get; set; }

        public string Adicionais { get; set; }
        public double Base_Cal_Icms { get; set; }
        public double Valor_Icms { get; set; }
        public double Base_Cal_Icms_Sub { get; set; }
        public double Valor_Icms_Sub { get; set; }
        public double Valor_Tot_Pro { get; set; }
        public double Valor_Frete { get; set; }
        public double Valor_Seguro { get; set; }
        public double Outras_Despesas { get; set; }
        public double Descontos { get; set; }
        public double Valor_Ipi { get; set; }
        public double Valor_Tot_Ser { get; set; }
        public double Valor_Iss { get; set; }
        public double Valor_Irrf { get; set; }
        public double Valor_Tot_Nota { get; set; }
        public string Transportadora1 { get; set; }

        public string Transportadora2 { get; set; }

        public string Frete_Conta_1 { get; set; }

        public string Frete_Conta_2 { get; set; }

        public string Quantidade { get; set; }

        public string Especie { get; set; }

        public string Marca { get; set; }

        public string Numero { get; set; }

        public string Peso_Bruto { get; set; }

        public string Peso_Liquido { get; set; }
        public double Valor_Icms_Frete { get; set; }

        public double Valor_Pis { get; set; }
        public double Valor_Cofins { get; set; }
        public double Valor_Pis_Sub { get; set; }
        public double Valor_Cofins_Sub { get; set; }

        public string Conta { get; set; }

        public string Custo { get; set; }

        public string Chave_NFe { get; set; }

        public IEnumerable<IteCompras> ItensProdutos { get; set; }
    }
}
