/*
 * Records one serial for a sale item. Unlike Seriais_Compra, Data_Emissao and Codigo are kept as
 * strings.
 */
namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class Seriais_Venda
    {
        public string Nota { get; set; }

        public string Data_Emissao { get; set; }

        public string Cliente { get; set; }

        public int Item { get; set; }

        public string Codigo { get; set; }

        public string Serial { get; set; }
    }
}
