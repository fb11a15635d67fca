/*
 * Builds a "2091" record with a CST code, a revenue code, an accounting value, two rates and two
 * tax values, and writes it as one delimited line. Compared with the larger PIS and COFINS record,
 * this one carries the revenue code as text rather than as an integer and has no exclusions,
 * quantities or per-unit values. Filling it follows the same pattern: Criar yields an empty
 * object, and each Com call sets one property on it and returns a new copy made by Build.
 * ObterLinha serialises all seven fields after the type and appends Formatos.Delimitador.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Validacoes;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

    public class Registro2091 : IRegistro
    {
        private Registro2091()
        {
        }

        /// <summary>
        /// Parameter order must mirror the arguments in Build. Four adjacent decimals would still
        /// compile if swapped, and they would silently trade places in the output.
        /// </summary>
        private Registro2091(int cstpiscofins, string codigoreceita, decimal valorcontabil, decimal aliquotapis, decimal aliquotacofins, decimal valorpis, decimal valorcofins)
        {
            this.CstPisCofins = cstpiscofins;
            this.CodigoReceita = codigoreceita;
            this.ValorContabil = valorcontabil;
            this.AliquotaPis = aliquotapis;
            this.AliquotaCofins = aliquotacofins;
            this.ValorPis = valorpis;
            this.ValorCofins = valorcofins;
        }


        public string Tipo
        {
            get
            {
                return "2091";
            }
        }

        public int CstPisCofins
        {
            get;
            protected set;
        }

        /// <summary>
        /// Text, so ObterLinha formats it with FormatarAlfanumerico. An unset code stays null and
        /// is passed to it as such.
        /// </summary>
        public string CodigoReceita
        {
            get;
            protected set;
        }

        public decimal ValorContabil
        {
            get;
            protected set;
        }

        public decimal AliquotaPis
        {
            get;
            protected set;
        }

        public decimal AliquotaCofins
        {
            get;
            protected set;
        }

        /// <summary>
        /// Stored as given and never derived from AliquotaPis and ValorContabil here.
        /// </summary>
        public decimal ValorPis
        {
            get;
            protected set;
        }

        public decimal ValorCofins
        {
            get;
            protected set;
        }


        public static Registro2091 Criar()
        {
            return new Registro2091();
        }

        /// <summary>
        /// Copies all seven values into a new instance. Leaving a property out here would reset it
        /// on every Com call.
        /// </summary>
        protected Registro2091 Build()
        {
            return new Registro2091(CstPisCofins,
                                              CodigoReceita,
                                              ValorContabil,
                                              AliquotaPis,
                                              AliquotaCofins,
                                              ValorPis,
                                              ValorCofins);
        }

        public Registro2091 ComCstPisCofins(int cstpiscofins)
        {
            this.CstPisCofins = cstpiscofins;
            return this.Build();
        }

        /// <summary>
        /// Mutates this instance and returns a copy, so both objects now hold the new code.
        /// </summary>
        public Registro2091 ComCodigoReceita(string codigoreceita)
        {
            this.CodigoReceita = codigoreceita;
            return this.Build();
        }

        public Registro2091 ComValorContabil(decimal valorcontabil)
        {
            this.ValorContabil = valorcontabil;
            return this.Build();
        }

        public Registro2091 ComAliquotaPis(decimal aliquotapis)
        {
            this.AliquotaPis = aliquotapis;
            return this.Build();
        }

        public Registro2091 ComAliquotaCofins(decimal aliquotacofins)
        {
            this.AliquotaCofins = aliquotacofins;
            return this.Build();
        }

        public Registro2091 ComValorPis(decimal valorpis)
        {
            this.ValorPis = valorpis;
            return this.Build();
        }

        public Registro2091 ComValorCofins(decimal valorcofins)
        {
            this.ValorCofins = valorcofins;
            return this.Build();
        }

        public string ObterLinha()
        {
            // Fixed column order: type, CstPisCofins, CodigoReceita, ValorContabil, both rates,
            // both tax values, delimiter. The decimals all use Constantes.NUM_DOIS.
            return Formatos.FormatarAlfanumerico(Tipo, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(CstPisCofins, Constantes.NUM_ZERO) +
                    Formatos.FormatarAlfanumerico(CodigoReceita, Constantes.NUM_ZERO) +
                    Formatos.FormatarNumerico(ValorContabil, Constantes.NUM_DOIS) +
                    Formatos.FormatarNumerico(AliquotaPis, Constantes.NUM_DOIS) +
                    Formatos.FormatarNumerico(AliquotaCofins, Constantes.NUM_DOIS) +
                    Formatos.FormatarNumerico(ValorPis, Constantes.NUM_DOIS) +
                    Formatos.FormatarNumerico(ValorCofins, Constantes.NUM_DOIS) +
                    Formatos.Delimitador;
        }
    }
}
