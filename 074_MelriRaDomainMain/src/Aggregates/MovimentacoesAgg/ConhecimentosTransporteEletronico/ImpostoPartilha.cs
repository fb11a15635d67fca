/*
 * Holds four percentages and four amounts for an ICMS partilha; they are only stored, never
 * computed or checked against each other. The type is its own fluent builder. Criar starts an
 * all-zero instance, each Com method writes one field and returns that same instance, and Build
 * copies the current values into a new object through the eight-argument constructor.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public class ImpostoPartilha
    {
        /// <summary>
        /// This constructor is private, so outside code either starts a chain from Criar with every
        /// value at zero or passes all eight values at once.
        /// </summary>
        private ImpostoPartilha()
        {
        }

        /// <summary>
        /// Stores the arguments as given, with no checks. Every parameter is decimal, so swapped
        /// arguments still compile and must be caught by keeping this exact order.
        /// </summary>
        public ImpostoPartilha(
			decimal valorBaseCalculoUfFim,
			decimal percentualFundoCombatePobreza,
			decimal percentualIcmsInterno,
			decimal percentualIcmsInterestadual,
			decimal percentualPartilha,
			decimal valorFundoCombatePobreza,
			decimal valorIcmsUfFim,
			decimal valorIcmsUfInicio)
        {
			ValorBaseCalculoUFFim = valorBaseCalculoUfFim;
			PercentualFundoCombatePobreza = percentualFundoCombatePobreza;
			PercentualIcmsInterno = percentualIcmsInterno;
			PercentualIcmsInterestadual = percentualIcmsInterestadual;
			PercentualPartilha = percentualPartilha;
			ValorFundoCombatePobreza = valorFundoCombatePobreza;
			ValorIcmsUFFim = valorIcmsUfFim;
			ValorIcmsUFInicio = valorIcmsUfInicio;
        }

        /// <summary>
        /// The setters are public, so any value can also be changed directly, bypassing the Com
        /// methods, even after Build.
        /// </summary>
        public virtual decimal  ValorBaseCalculoUFFim { get; set; }
        public virtual decimal  PercentualFundoCombatePobreza { get; set; }
        public virtual decimal  PercentualIcmsInterno { get; set; }
        public virtual decimal  PercentualIcmsInterestadual { get; set; }
        public virtual decimal  PercentualPartilha { get; set; }
        public virtual decimal  ValorFundoCombatePobreza { get; set; }
        public virtual decimal  ValorIcmsUFFim { get; set; }
        public virtual decimal  ValorIcmsUFInicio { get; set; }
        public static ImpostoPartilha Criar ()
        {
            return new ImpostoPartilha();
        }
        /// <summary>
        /// Mutates and returns this instance, so
        /// Criar().ComPercentualPartilha(40m).ComValorIcmsUFFim(12m) edits one object and leaves
        /// the other six values at zero.
        /// </summary>
        public virtual ImpostoPartilha ComValorBaseCalculoUFFim(decimal valorBaseCalculoUFFim)
        {
            ValorBaseCalculoUFFim = valorBaseCalculoUFFim;
            return this;
        }
        public virtual ImpostoPartilha ComPercentualFundoCombatePobreza(decimal percentualFundoCombatePobreza)
        {
            PercentualFundoCombatePobreza = percentualFundoCombatePobreza;
            return this;
        }
        public virtual ImpostoPartilha ComPercentualIcmsInterno(decimal percentualIcmsInterno)
        {
            PercentualIcmsInterno = percentualIcmsInterno;
            return this;
        }
        public virtual ImpostoPartilha ComPercentualIcmsInterestadual(decimal percentualIcmsInterestadual)
        {
            PercentualIcmsInterestadual = percentualIcmsInterestadual;
            return this;
        }
        public virtual ImpostoPartilha ComPercentualPartilha(decimal percentualPartilha)
        {
            PercentualPartilha = percentualPartilha;
            return this;
        }
        public virtual ImpostoPartilha ComValorFundoCombatePobreza(decimal valorFundoCombatePobreza)
        {
            ValorFundoCombatePobreza = valorFundoCombatePobreza;
            return this;
        }
        public virtual ImpostoPartilha ComValorIcmsUFFim(decimal valorIcmsUFFim)
        {
            ValorIcmsUFFim = valorIcmsUFFim;
            return this;
        }
        public virtual ImpostoPartilha ComValorIcmsUFInicio(decimal valorIcmsUFInicio)
        {
            ValorIcmsUFInicio = valorIcmsUFInicio;
            return this;
        }
        /// <summary>
        /// Returns a separate object holding the current eight values, so later Com calls on the
        /// builder do not change an instance that was already built.
        /// </summary>
        public virtual ImpostoPartilha Build()
        {
            return new ImpostoPartilha(
				ValorBaseCalculoUFFim,
				PercentualFundoCombatePobreza,
				PercentualIcmsInterno,
				PercentualIcmsInterestadual,
				PercentualPartilha,
				ValorFundoCombatePobreza,
				ValorIcmsUFFim,
				ValorIcmsUFInicio);
        }
    }
}
