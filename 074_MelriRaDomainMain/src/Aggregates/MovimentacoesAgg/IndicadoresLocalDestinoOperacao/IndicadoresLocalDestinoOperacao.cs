/*
 * Represents the destination-location indicator of an operation as three subclasses of one
 * abstract base. Each subclass returns a fixed code: 1 for internal, 2 for interstate, 3 for
 * exterior.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresLocalDestinoOperacao
{
    public abstract class IndicadorLocalDestinoOperacao
    {
        protected IndicadorLocalDestinoOperacao()
        {

        }

        /// <summary>
        /// Each subclass returns a constant, so all instances of the same subclass report the same
        /// code.
        /// </summary>
        public abstract int Codigo { get; }
    }

    public class OperacaoInterna : IndicadorLocalDestinoOperacao
    {
        public OperacaoInterna()
        {

        }

        public override int Codigo => 1;
    }

    public class OperacaoInterestadual : IndicadorLocalDestinoOperacao
    {
        public OperacaoInterestadual()
        {

        }

        public override int Codigo => 2;
    }

    public class OperacaoExterior : IndicadorLocalDestinoOperacao
    {
        public OperacaoExterior()
        {

        }

        public override int Codigo => 3;
    }
}
