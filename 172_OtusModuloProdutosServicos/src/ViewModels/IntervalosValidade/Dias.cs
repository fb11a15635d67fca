/*
 * Validity interval fixed to the description "Dias" and the code 1.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.IntervalosValidade
{
    public class Dias : IntervaloValidade
    {
        public Dias()
            : base("Dias", 1)
        {
        }
    }
}
