/*
 * Holds eight decimal amounts for a record of type 1120 and turns them into one text line. Callers
 * start from Criar, chain Com* calls that each set one amount and return a fresh copy, then call
 * ObterLinha on the last instance. ObterLinha writes the type code, then the eight amounts in a
 * fixed order, and ends with the delimiter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro1120 : IRegistro
    {
        /// <summary>
        /// Leaves every amount at decimal zero. Only Criar calls this, so any amount never set
        /// through a Com* call is written as zero.
        /// </summary>
        private Registro1120()
        {
                
        }

        /// <summary>
        /// Only Build calls this, to copy the current values into a new instance. The parameter
        /// order must match the order in which Build passes the properties, or amounts land in the
        /// wrong fields.
        /// </summary>
        private Registro1120(
            decimal impostosemaproveitamentocredito, 
            decimal isentas, 
            decimal naotributadas,
            decimal parcelabasecalculoreduzida,
            decimal deferidas,
            decimal suspensas,
            decimal substituicaotributaria,
            decimal outras)
        {
            ImpostoSemAproveitamentoCredito = impostosemaproveitamentocredito;
            Isentas = isentas;
            NaoTributadas = naotributadas;
            ParcelaBaseCalculoReduzida = parcelabasecalculoreduzida;
            Deferidas = deferidas;
            Suspensas = suspensas;
            SubstituicaoTributaria = substituicaotributaria;
            Outras = outras;

        }

        /// <summary>
        /// Fixed record code, written as the first field of the line.
        /// </summary>
        public string Tipo => "1120";

        public decimal ImpostoSemAproveitamentoCredito { get; protected set; }

        public decimal Isentas { get; protected set; }

        public decimal NaoTributadas { get; protected set; }

        public decimal ParcelaBaseCalculoReduzida { get; protected set; }

        public decimal Deferidas { get; protected set; }

        public decimal Suspensas { get; protected set; }

        public decimal SubstituicaoTributaria { get; protected set; }

        public decimal Outras { get; protected set; }

        public static Registro1120 Criar()
        {
            return new Registro1120();
        }

        /// <summary>
        /// Produces a separate object holding the same eight amounts. The instance it is called on
        /// keeps its values.
        /// </summary>
        protected Registro1120 Build()
        {
            return new Registro1120(ImpostoSemAproveitamentoCredito, Isentas, NaoTributadas, ParcelaBaseCalculoReduzida, Deferidas, Suspensas, SubstituicaoTributaria, Outras);
        }

        /// <summary>
        /// Like every Com* method, this sets the value on the current instance first and then
        /// returns a Build copy. After r = Criar(); s = r.ComIsentas(5m), both r.Isentas and
        /// s.Isentas are 5. A later s.ComOutras(3m) sets s.Outras to 3 but leaves r.Outras at 0.
        /// </summary>
        public Registro1120 ComImpostoSemAproveitamentoCredito(decimal impostosemaproveitamentocredito)
        {
            ImpostoSemAproveitamentoCredito = impostosemaproveitamentocredito;

            return Build();
        }

        public Registro1120 ComIsentas(decimal isentas)
        {
            Isentas = isentas;

            return Build();
        }

        public Registro1120 ComNaoTributadas(decimal naotributadas)
        {
            NaoTributadas = naotributadas;

            return Build();
        }


        public Registro1120 ComParcelaBaseCalculoReduzida(decimal parcelabasecalculoreduzida)
        {
            ParcelaBaseCalculoReduzida = parcelabasecalculoreduzida;

            return Build();
        }

        public Registro1120 ComDeferidas(decimal deferidas)
        {
            Deferidas = deferidas;

            return Build();
        }

        public Registro1120 ComSuspensas(decimal suspensas)
        {
            Suspensas = suspensas;

            return Build();
        }

        public Registro1120 ComSubstituicaoTributaria(decimal substituicaotributaria)
        {
            SubstituicaoTributaria = substituicaotributaria;

            return Build();
        }

        public Registro1120 ComOutras(decimal outras)
        {
            Outras = outras;
            return Build();
        }

        public string ObterLinha()
        {
            // Concatenates the type code and then the eight amounts, each passed through
            // FormatarNumerico with the argument 2, finishing with Formatos.Delimitador. The order
            // of the terms sets the column order of the output line, so moving one shifts every
            // later column.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                   Formatos.FormatarNumerico(ImpostoSemAproveitamentoCredito, 2) +
                   Formatos.FormatarNumerico(Isentas, 2) +
                   Formatos.FormatarNumerico(NaoTributadas, 2) +
                   Formatos.FormatarNumerico(ParcelaBaseCalculoReduzida, 2) +
                   Formatos.FormatarNumerico(Deferidas, 2) +
                   Formatos.FormatarNumerico(Suspensas, 2) +
                   Formatos.FormatarNumerico(SubstituicaoTributaria, 2) +
                   Formatos.FormatarNumerico(Outras, 2) +
                   Formatos.Delimitador;
        }
    }
}
