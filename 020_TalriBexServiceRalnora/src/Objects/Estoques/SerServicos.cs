/*
 * Source service record read by SetarProdutoServico for the description, activity code, unit and
 * unit price.
 */
namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class SerServicos
    {
        public int Codigo { get; set; }
        public string Servico { get; set; }
        public string CodAti { get; set; }
        public string Unidade { get; set; }
        public string Und_Nota { get; set; }
        public double Aliquota { get; set; }
        public double Preco_Uni { get; set; }
    }
}
