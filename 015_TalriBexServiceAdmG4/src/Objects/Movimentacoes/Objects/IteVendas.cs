/*
 * Holds one product line; Vendas collects these through ItensProdutos. Besides the shared key
 * fields (Nota, Modelo, Serie, SubSerie, Origem, Item), it carries prices, quantities, grade
 * strings, ICMS, IPI, PIS and COFINS values, Imp_* import fields, and an optional Seriais_Venda
 * sequence. Three properties normalise on assignment. Codigo follows the digits-only rule also
 * used by IteServico and ProPedVenda, while St and Csosn are stored as RetirarCaracterEspecial
 * returns them. Every other member keeps exactly what it is given, so numeric fields read zero and
 * DateTime fields read DateTime.MinValue until they are set.
 */
using TalriBex.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class IteVendas
    {
        /// <summary>
        /// Backing fields for the three normalised properties. Each is null until its setter runs,
        /// so Codigo, St and Csosn read null on a fresh object.
        /// </summary>
        private string _codigo;
        private string _st;
        private string _csosn;

        public string Nota { get; set; }
        public string Modelo { get; set; }
        public string Serie { get; set; }
        public string SubSerie { get; set; }
        public string Origem { get; set; }
        public DateTime Data_Emissao { get; set; }
        public int Item { get; set; }

        public string Codigo
        {
            get
            {
                return _codigo;
            }
            set
            {
                // A digits-only value is converted by ToInt and printed back, which drops leading
                // zeros. An empty string counts as digits-only because All is true when there are
                // no characters. A value with any other character is kept unchanged. A null value
                // throws from All.
                _codigo = value.All(char.IsDigit) ? value.ToInt().ToString() : value;
            }
        }

        public string Barras { get; set; }
        public string Cfop { get; set; }
        public string Cf { get; set; }

        public string St
        {
            get
            {
                return _st;
            }
            set
            {
                // The stored value is whatever RetirarCaracterEspecial returns for the input, so
                // reading St back may not equal the string just assigned. Comparisons should use
                // the read-back value.
                _st = value.RetirarCaracterEspecial();
            }
        }

        public string Und { get; set; }
        public string Grade_X { get; set; }
        public double Valor_Unitario { get; set; }
        public string Grade_Y { get; set; }
        public string Grade_Vendida { get; set; }
        public double Valor_Total { get; set; }
        public double Base_Cal_Icms { get; set; }
        public double Valor_Icms { get; set; }
        public double Base_Cal_Icms_Sub { get; set; }
        public double Valor_Icms_Sub { get; set; }
        public double Frete { get; set; }
        public double Seguro { get; set; }
        public double Despesas { get; set; }
        public string Fci { get; set; }
        public double Valor_Ipi { get; set; }
        public double Valor_Tot_Pro { get; set; }
        public bool Cancelada { get; set; }
        public string Grade_Qua { get; set; }
        public double Preco_De_Custo { get; set; }
        public string Series { get; set; }
        public string Nome { get; set; }
        public string Cod_Trib { get; set; }
        public double Qtd { get; set; }
        public double Aliq_Icms { get; set; }
        public double Aliq_Ipi { get; set; }
        public double Reducao { get; set; }
        public double Margem { get; set; }
        public double Desconto { get; set; }
        public double Acrescimo { get; set; }
        public double AliqI { get; set; }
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
        public string Obs { get; set; }
        public string Imp_Ndi { get; set; }
        /// <summary>
        /// Stays DateTime.MinValue when no import date is assigned, as does Imp_DDesemb. Readers
        /// see that value rather than null.
        /// </summary>
        public DateTime Imp_Ddi { get; set; }
        public string Imp_XLocDesemb { get; set; }
        public string Imp_UfDesemb { get; set; }
        public DateTime Imp_DDesemb { get; set; }
        public string Imp_CExportador { get; set; }
        public int Imp_NAdicao { get; set; }
        public string Imp_CFabricante { get; set; }
        public int Imp_NSeqAdic { get; set; }
        public double Imp_VDescDi { get; set; }
        public double Ii_Base { get; set; }
        public double DespAduana { get; set; }
        public double Valor_Ii { get; set; }
        public double Valor_Iof { get; set; }
        public double Pis_Valor_Bc { get; set; }
        public double Pis_Valor_Bc_St { get; set; }
        public double Cofins_Valor_Bc { get; set; }
        public double Cofins_Valor_Bc_St { get; set; }

        public string Csosn
        {
            get
            {
                return _csosn;
            }
            set
            {
                // Handled like St: the value is stored as RetirarCaracterEspecial returns it, so
                // reading it back may differ from the assigned string.
                _csosn = value.RetirarCaracterEspecial();
            }
        }

        public double Valor_Icms_Abatido { get; set; }
        public double Desconto_Total { get; set; }
        public double Acrescimo_Total { get; set; }
        public string Num_Pedido { get; set; }
        public string Item_Pedido { get; set; }
        public double Percentual_Gas_Natural { get; set; }
        public string Imp_TpViaTransp { get; set; }
        public string Imp_VaFrmm { get; set; }
        public string Imp_TpIntermedio { get; set; }
        public string Imp_CnpjEncomendante { get; set; }
        public string Imp_UfEncomendante { get; set; }
        public double Percentual_Diferimento { get; set; }
        public double Valor_Diferimento { get; set; }
        public string Codigo_Enquadramento_Ipi { get; set; }
        public string Cest { get; set; }
        public double PfCpUfDest { get; set; }
        public double Tot_Trib { get; set; }
        /// <summary>
        /// Null unless assigned, because nothing here creates an empty sequence; readers must
        /// handle null.
        /// </summary>
        public IEnumerable<Seriais_Venda> Seriais { get; set; }
        public int IdMovimentacao { get; set; }
    }
}
