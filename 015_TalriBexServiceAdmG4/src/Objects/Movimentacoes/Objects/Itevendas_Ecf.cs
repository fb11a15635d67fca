/*
 * Holds one product line of a Vendas_Ecf and fills itself from an IteVendas line.
 * Vendas_Ecf.TransformarVendaParaVendaEcf creates a fresh instance for each product line and calls
 * TransformarItevendaParaItevendaEcf on it, passing the sale's Natureza as the fallback Cfop.
 * Codigo passes through a normalizing setter on the way in, so the stored code can differ from the
 * source text.
 */
using System;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    using System.Linq;
    using TalriBex.Framework.Helpers;

    public class Itevendas_Ecf
    {
        /// <summary>
        /// Backing store for Codigo, written only through its setter.
        /// </summary>
        private string _codigo;
        public string Nota { get; set; }

        public string Modelo { get; set; }

        public string Serie { get; set; }

        public string SubSerie { get; set; }

        public string Origem { get; set; }

        public DateTime Data_Emissao { get; set; }

        public int Item { get; set; }

        /// <summary>
        /// Codes made only of digits are run through ToInt and back to text, so leading zeros as in
        /// "00042" drop out when ToInt parses the digits as a number. Any code with another
        /// character, such as "A-17", is stored exactly as given.
        /// </summary>
        public string Codigo
        {
            get { return _codigo; }
            // An empty string also takes the numeric path, because All is true for an empty
            // sequence. Assigning null throws ArgumentNullException from All.
            set { _codigo = value.All(char.IsDigit) ? value.ToInt().ToString() : value; }
        }

        public string Barras { get; set; }

        public string Cfop { get; set; }

        public string Cf { get; set; }

        public string St { get; set; }

        public string Und { get; set; }

        public double Valor_Unitario { get; set; }

        public string Grade_Vendida { get; set; }

        public double Valor_Total { get; set; }

        public double Base_Cal_Icms { get; set; }

        public double Valor_Icms { get; set; }

        public double Base_Cal_Icms_Sub { get; set; }

        public double Valor_Icms_Sub { get; set; }

        public double Frete { get; set; }

        public double Seguro { get; set; }

        public bool Cancelada { get; set; }

        public double Qtd { get; set; }

        public double Aliq_Icms { get; set; }

        public double Reducao { get; set; }

        public double Margem { get; set; }

        public double AliqI { get; set; }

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

        public double Cofins_Valor_Bc { get; set; }

        public double Cofins_Valor_Bc_St { get; set; }

        public double Pis_Valor_Bc { get; set; }

        public double Pis_Valor_Bc_St { get; set; }

        public string Csosn { get; set; }

        public double Desconto_Total { get; set; }

        public double Acrescimo_Total { get; set; }

        public double Percentual_Diferimento { get; set; }

        public double Valor_Diferimento { get; set; }

        public string Cest { get; set; }

        public int IdMovimentacao { get; set; }


        /// <summary>
        /// Overwrites this instance's fields in place from the IteVendas line instead of creating a
        /// new object, so reusing one instance replaces its earlier values. iteVendas must be
        /// non-null, since every assignment dereferences it.
        /// </summary>
        public Itevendas_Ecf TransformarItevendaParaItevendaEcf(IteVendas iteVendas, string cfop)
        {
            Nota = iteVendas.Nota;
            Modelo = iteVendas.Modelo;
            Serie = iteVendas.Serie;
            SubSerie = iteVendas.SubSerie;
            Origem = iteVendas.Origem;
            Item = iteVendas.Item;
            // Goes through the Codigo setter, so a digits-only source code is normalized here too.
            Codigo = iteVendas.Codigo;
            Barras = iteVendas.Barras;
            // Keeps the line's own Cfop and falls back to the cfop argument only when
            // IsNullOrEmpty reports it missing. For example, an item with Cfop "" and argument
            // "1234" ends up with Cfop "1234".
            Cfop = iteVendas.Cfop.IsNullOrEmpty() ? cfop : iteVendas.Cfop;
            Cf = iteVendas.Cf;
            St = iteVendas.St;
            Und = iteVendas.Und;
            Valor_Unitario = iteVendas.Valor_Unitario;
            Grade_Vendida = iteVendas.Grade_Vendida;
            Valor_Total = iteVendas.Valor_Total;
            Base_Cal_Icms = iteVendas.Base_Cal_Icms;
            Valor_Icms = iteVendas.Valor_Icms;
            Base_Cal_Icms_Sub = iteVendas.Base_Cal_Icms_Sub;
            Valor_Icms_Sub = iteVendas.Valor_Icms_Sub;
            Frete = iteVendas.Frete;
            Seguro = iteVendas.Seguro;
            Cancelada = iteVendas.Cancelada;
            Qtd = iteVendas.Qtd;
            Aliq_Icms = iteVendas.Aliq_Icms;
            Reducao = iteVendas.Reducao;
            Margem = iteVendas.Margem;
            AliqI = iteVendas.AliqI;
            Pis_St = iteVendas.Pis_St;
            Pis_Base = iteVendas.Pis_Base;
            Pis_Aliq = iteVendas.Pis_Aliq;
            Pis_Sub_Base = iteVendas.Pis_Sub_Base;
            Pis_Sub_Aliq = iteVendas.Pis_Sub_Aliq;
            Cofins_St = iteVendas.Cofins_St;
            Cofins_Base = iteVendas.Cofins_Base;
            Cofins_Aliq = iteVendas.Cofins_Aliq;
            Cofins_Sub_Base = iteVendas.Cofins_Sub_Base;
            Cofins_Sub_Aliq = iteVendas.Cofins_Sub_Aliq;
            Tot_Pis = iteVendas.Tot_Pis;
            Tot_Pis_Sub = iteVendas.Tot_Pis_Sub;
            Tot_Cofins = iteVendas.Tot_Cofins;
            Tot_Cofins_Sub = iteVendas.Tot_Cofins_Sub;
            Obs = iteVendas.Obs;
            Cofins_Valor_Bc = iteVendas.Cofins_Valor_Bc;
            Cofins_Valor_Bc_St = iteVendas.Cofins_Valor_Bc_St;
            Pis_Valor_Bc = iteVendas.Pis_Valor_Bc;
            Pis_Valor_Bc_St = iteVendas.Pis_Valor_Bc_St;
            Csosn = iteVendas.Csosn;
            Desconto_Total = iteVendas.Desconto_Total;
            Acrescimo_Total = iteVendas.Acrescimo_Total;
            Percentual_Diferimento = iteVendas.Percentual_Diferimento;
            Valor_Diferimento = iteVendas.Valor_Diferimento;
            Cest = iteVendas.Cest;
            IdMovimentacao = iteVendas.IdMovimentacao;

            // Returning the same instance lets the caller pair a new object with each source line
            // and collect the results in a single Select.
            return this;
        }
    }
}
