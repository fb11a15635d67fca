namespace TalriBex.Framework.Models.PagamentosRecebimentos.Objects
{
    /// <summary>
    /// The fine of an overdue installment: its rate and the days of grace.
    /// </summary>
    public class Multa
    {
        public Multa(decimal percentual, int diasCarencia)
        {
            Percentual = percentual;
            DiasCarencia = diasCarencia;
        }

        public decimal Percentual { get; }
        public int DiasCarencia { get; }
    }

    /// <summary>
    /// No fine.
    /// </summary>
    public class MultaNull : Multa
    {
        public MultaNull() : base(0, 0)
        {
        }
    }
}
