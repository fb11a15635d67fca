/*
 * Holds a weight and three integer sizes that are set fluently: Criar starts with every value at
 * zero, and each Com method sets one value on the receiver and returns a new copy made by Build.
 */
namespace MelriRa.Domain.Main.Aggregates.ShopeesAgg
{
    public class Dimencoes
    {
        private Dimencoes() { }

        private Dimencoes(double peso, int altura, int largura, int comprimento)
        {
            this.Peso = peso;
            this.Altura = altura;
            this.Largura = largura;
            this.Comprimento = comprimento;
        }

        public virtual double Peso { get; protected set; }
        public virtual int Altura { get; protected set; }
        public virtual int Largura { get; protected set; }
        public virtual int Comprimento { get; protected set; }

        public static Dimencoes Criar()
        {
            return new Dimencoes();
        }

        /// <summary>
        /// Copies the current four values into a separate instance, so later Com calls on this
        /// object do not change the returned one.
        /// </summary>
        public virtual Dimencoes Build()
        {
            return new Dimencoes(this.Peso, this.Altura, this.Largura, this.Comprimento);
        }

        /// <summary>
        /// Changes this instance before copying it; e.g. Criar().ComPeso(2.5).ComAltura(10) yields
        /// Peso 2.5, Altura 10, and the other two values 0.
        /// </summary>
        public virtual Dimencoes ComPeso(double peso)
        {
            this.Peso = peso;
            return this.Build();
        }

        public virtual Dimencoes ComAltura(int altura)
        {
            this.Altura = altura;
            return this.Build();
        }

        public virtual Dimencoes ComLargura(int largura)
        {
            this.Largura = largura;
            return this.Build();
        }

        public virtual Dimencoes ComComprimento(int comprimento)
        {
            this.Comprimento = comprimento;
            return this.Build();
        }
    }
}
