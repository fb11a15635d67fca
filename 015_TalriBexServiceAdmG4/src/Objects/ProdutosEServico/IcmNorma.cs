/*
 * Settable record pairing the string Codigo and Uf with five double values; it carries data only
 * and performs no calculation.
 */
namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico
{
    public class IcmNorma
    {
        public string Codigo { get; set; }
        public string Uf { get; set; }
        public double Aliquota { get; set; }
        public double Margem { get; set; }
        public double AliqI { get; set; }
        public double Percentual_Diferimento { get; set; }
        public double PfCpUfDest { get; set; }
    }
}
