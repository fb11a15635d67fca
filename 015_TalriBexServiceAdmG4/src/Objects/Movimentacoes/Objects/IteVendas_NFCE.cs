/*
 * Holds one item line with quantities, totals and ICMS, ISSQN, PIS and COFINS values, none of
 * which change on assignment. Its shape differs from IteVendas: Codigo and Cfop are int rather
 * than string, St and Csosn are plain strings with no RetirarCaracterEspecial step, and the
 * cancellation flag is named Cancelado instead of Cancelada.
 */
namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class IteVendas_Nfce
    {
        /// <summary>
        /// Sequencia and Item are two separate integer counters, and nothing here ties one to the
        /// other.
        /// </summary>
        public int Sequencia { get; set; }
        public int Item { get; set; }
        /// <summary>
        /// Because this is an int, it cannot hold a code containing letters, unlike
        /// IteVendas.Codigo, and it cannot keep leading zeros.
        /// </summary>
        public int Codigo { get; set; }
        public string Barras { get; set; }
        public string Nome { get; set; }
        public int Grupo { get; set; }
        public string Und { get; set; }
        public string Ncm { get; set; }
        public string Lote { get; set; }
        public string Grade_Vendida { get; set; }
        public string Serial { get; set; }
        public double Qtd { get; set; }
        public double Preco { get; set; }
        public double Tot_Prod { get; set; }
        public double Tot_Desconto { get; set; }
        public double Tot_Frete { get; set; }
        public double Tot_Seguro { get; set; }
        public double Tot_Outras { get; set; }
        public double Total { get; set; }
        public int Cfop { get; set; }
        public string St { get; set; }
        public double Icms { get; set; }
        public double Icms_Red { get; set; }
        public double Base_Icms { get; set; }
        public double Tot_Icms { get; set; }
        public double Icms_Sub { get; set; }
        public double AliqI { get; set; }
        public double Base_Icms_Sub { get; set; }
        public double Tot_Icms_Sub { get; set; }
        /// <summary>
        /// Stored exactly as given, with no character stripping, unlike IteVendas.Csosn.
        /// </summary>
        public string Csosn { get; set; }
        public double Tot_Icms_Abatido { get; set; }
        public double Base_Icms_Retido { get; set; }
        public double Icms_Sn { get; set; }
        public double Tot_Icms_Sn { get; set; }
        public double Issqn { get; set; }
        public double Issqn_Base { get; set; }
        public double Issqn_Valor_Bc { get; set; }
        public double Tot_Issqn { get; set; }
        public string Pis_St { get; set; }
        public double Pis_Base { get; set; }
        public double Pis_Valor_Bc { get; set; }
        public double Pis_Aliq { get; set; }
        public double Tot_Pis { get; set; }
        public string Cofins_St { get; set; }
        public double Cofins_Base { get; set; }
        public double Cofins_Valor_Bc { get; set; }
        public double Cofins_Aliq { get; set; }
        public double Tot_Cofins { get; set; }
        public double Tot_Trib { get; set; }
        public string Tipo_Issqn { get; set; }
        public string Obs { get; set; }
        /// <summary>
        /// Reads false until it is set.
        /// </summary>
        public bool Cancelado { get; set; }
    }
}
