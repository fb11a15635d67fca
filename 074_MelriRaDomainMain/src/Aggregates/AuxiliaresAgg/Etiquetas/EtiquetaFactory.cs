/*
 * Holds a label's width and height through chained setters and builds an Etiqueta in Criar. The
 * constructor receives height first, then width.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas
{
    public class EtiquetaFactory
    {
        private decimal largura;
        private decimal altura;

        public virtual EtiquetaFactory SetarLargura(decimal largura)
        {
            this.largura = largura;
            return this;
        }

        public virtual EtiquetaFactory SetarAltura(decimal altura)
        {
            this.altura = altura;
            return this;
        }

        public virtual Etiqueta Criar()
        {
            return new Etiqueta(altura, largura);
        }
    }
}
