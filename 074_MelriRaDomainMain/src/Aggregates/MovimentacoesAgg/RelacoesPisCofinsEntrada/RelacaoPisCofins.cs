/*
 * Holds one link between an entry code and an invoice code, together with its PIS and COFINS
 * percentages. It can be built with the four-argument constructor or as a fluent builder. In the
 * builder form, Criar returns an empty instance, the Com methods fill in fields and return the
 * same object for chaining, and Build copies the values into a new instance. The setters are
 * protected, so outside code can only change values through the constructor or the Com methods.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada
{
    public class RelacaoPisCofins
    {
        private int _codigoEntrada;
        private int _codigoNotaFiscal;
        private decimal _percentualPis;
        private decimal _percentualCofins;

        /// <summary>
        /// Leaves every field at its default of zero. Outside the class it can only be reached
        /// through Criar.
        /// </summary>
        private RelacaoPisCofins()
        {
        }
        
        public RelacaoPisCofins(
            int codigoEntrada, 
            int codigoNotaFiscal, 
            decimal percentualPis, 
            decimal percentualCofins)
        {
            CodigoEntrada = codigoEntrada;
            CodigoNotaFiscal = codigoNotaFiscal;
            PercentualPis = percentualPis;
            PercentualCofins = percentualCofins;
        }

        /// <summary>
        /// Changes this instance in place and returns it, not a copy. The other Com methods work
        /// the same way.
        /// </summary>
        public virtual RelacaoPisCofins ComCodigoEntrada(int codigoEntrada)
		{
            CodigoEntrada = codigoEntrada;
            return this;
		}

        public virtual RelacaoPisCofins ComCodigoNotaFiscal(int codigoNotaFiscal)
        {
            CodigoNotaFiscal = codigoNotaFiscal;
            return this;
        }

        public virtual RelacaoPisCofins ComPercentualPis(decimal percentualPis)
        {
            PercentualPis = percentualPis;
            return this;
        }

        public virtual RelacaoPisCofins ComPercentualCofins(decimal percentualCofins)
        {
            PercentualCofins = percentualCofins;
            return this;
        }

        public static RelacaoPisCofins Criar()
        {
            return new RelacaoPisCofins();
        }

        /// <summary>
        /// Returns a separate object with the current four values, so later Com calls on the
        /// builder do not change it. For example,
        /// Criar().ComCodigoEntrada(5).ComPercentualPis(1.65m).Build() gives entry 5, invoice 0,
        /// PIS 1.65 and COFINS 0.
        /// </summary>
        public virtual RelacaoPisCofins Build()
        {
            return new RelacaoPisCofins(
                CodigoEntrada, 
                CodigoNotaFiscal, 
                PercentualPis, 
                PercentualCofins);
        }

        /// <summary>
        /// The protected setter lets subclasses assign the value. Other callers must go through the
        /// constructor or ComCodigoEntrada.
        /// </summary>
        public virtual int CodigoEntrada
        {
            get { return _codigoEntrada; }
            protected set
            {
                _codigoEntrada = value;
            }
        }

        public virtual int CodigoNotaFiscal
        {
            get { return _codigoNotaFiscal; }
            protected set
            {
                _codigoNotaFiscal = value;
            }
        }

        public virtual decimal PercentualPis
        {
            get { return _percentualPis; }
            protected set
            {
                _percentualPis = value;
            }
        }

        public virtual decimal PercentualCofins
        {
            get { return _percentualCofins; }
            protected set
            {
                _percentualCofins = value;
            }
        }
    }
}
