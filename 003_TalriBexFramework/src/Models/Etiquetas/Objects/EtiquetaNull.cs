/*
 * Placeholder Etiqueta whose height and width are both zero.
 */
namespace TalriBex.Framework.Models.Etiquetas.Objects
{
    public class EtiquetaNull : Etiqueta
    {
        public EtiquetaNull() : base(decimal.Zero, decimal.Zero)
        {
        }
    }
}
