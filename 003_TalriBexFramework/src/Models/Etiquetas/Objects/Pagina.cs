/*
 * Describes a sheet for laying out labels: page height and width, the number of columns, and the
 * four margins, all fixed once constructed. The constructor takes height before width and the
 * margins in right, left, bottom, top order, so positional arguments must follow that sequence.
 */
namespace TalriBex.Framework.Models.Etiquetas.Objects
{
    public class Pagina
    {
        public Pagina(decimal altura, decimal largura, int colunas, decimal margemDireita,
            decimal margemEsquerda, decimal margemInferior, decimal margemSuperior)
        {
            Altura = altura;
            Largura = largura;
            Colunas = colunas;
            MargemDireita = margemDireita;
            MargemEsquerda = margemEsquerda;
            MargemInferior = margemInferior;
            MargemSuperior = margemSuperior;
        }

        public decimal Altura { get; private set; }
        public decimal Largura { get; private set; }
        public int Colunas { get; private set; }
        public decimal MargemDireita { get; private set; }
        public decimal MargemEsquerda { get; private set; }
        public decimal MargemInferior { get; private set; }
        public decimal MargemSuperior { get; private set; }
    }
}
