/*
 * Flat service row with unit, unit price, notes, ISS and ISSQN fields, an activity code and PIS
 * and COFINS settings; rates, bases and price are double, while codes such as Tipoissqn, Pis_St
 * and Cofins_St are strings.
 */
namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico
{
    public class Servicos
    {
        public Servicos() { }

        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string Und { get; set; }
        public double Valor_Unitario { get; set; }
        public string Observacao { get; set; }
        public double Aliq_Iss { get; set; }
        public double Issqn_Aliq { get; set; }
        public double Issqn_Base { get; set; }
        public string Tipoissqn { get; set; }
        public int CodAtividade { get; set; }
        /// <summary>
        /// PIS and COFINS each carry a base and a rate plus a separate Sub base and Sub rate pair.
        /// </summary>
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
    }
}
