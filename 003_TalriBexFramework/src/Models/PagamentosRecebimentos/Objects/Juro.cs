using TalriBex.Framework.Models.Enums.Configuracoes;

namespace TalriBex.Framework.Models.PagamentosRecebimentos.Objects
{
    /// <summary>
    /// The interest of an overdue installment: simple or compound, its rate and the days of grace.
    /// </summary>
    public class Juro
    {
        public Juro(TipoCalculoJuro tipoCalculo, decimal percentual, int diasCarencia)
        {
            TipoCalculo = tipoCalculo;
            Percentual = percentual;
            DiasCarencia = diasCarencia;
        }

        public TipoCalculoJuro TipoCalculo { get; }
        public decimal Percentual { get; }
        public int DiasCarencia { get; }
    }

    /// <summary>
    /// No interest.
    /// </summary>
    public class JuroNull : Juro
    {
        public JuroNull() : base(default(TipoCalculoJuro), 0, 0)
        {
        }
    }
}
