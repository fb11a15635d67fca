/*
 * Placeholder Pagina with zero size, zero columns and all four margins zero.
 */
namespace TalriBex.Framework.Models.Etiquetas.Objects
{
    public class PaginaNull : Pagina
    {
        public PaginaNull() : base(decimal.Zero, decimal.Zero, 0, decimal.Zero,decimal.Zero, decimal.Zero, decimal.Zero)
        {
        }
    }
}
