/*
 * Month option for the interval list, built with the caption "Meses" and the value 2.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.IntervalosValidade
{
    public class Meses:IntervaloValidade
    {
        public Meses() : base("Meses",2)
        {
            
        }
    }
}
