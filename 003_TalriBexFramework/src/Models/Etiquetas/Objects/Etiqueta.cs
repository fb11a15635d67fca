/*
 * Holds a label's height and width, both fixed at construction. EtiquetaNull supplies the
 * zero-sized placeholder.
 */
namespace TalriBex.Framework.Models.Etiquetas.Objects
{
    public class Etiqueta 
    {
        public Etiqueta(decimal altura, decimal largura)
        {
            Altura = altura;
            Largura = largura;
        }

        public decimal Altura { get; private set; }
        public decimal Largura { get; private set; }
    }
}
