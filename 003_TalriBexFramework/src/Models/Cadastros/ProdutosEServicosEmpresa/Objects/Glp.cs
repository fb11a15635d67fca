/*
 * Holds a single percentage. The Null variant fixes it at zero, so callers can read Percentual
 * without null checks.
 */
namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects
{
    public class GlpNull : Glp
    {
        public GlpNull() : base(decimal.Zero) { }
    }
    public class Glp
    {
        public Glp(decimal percentual)
        {
            Percentual = percentual;
        }

        public decimal Percentual { get; }
    }
}
