/*
 * Represents a type 2120 record of seven decimal amounts and renders it as one line. As in the
 * other record classes, Criar starts an empty record and each Com method stores one amount on the
 * current instance before returning a fresh copy of all seven. ObterLinha then writes them, and
 * any amount never set stays at zero.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro2120 : Interfaces.IRegistro
    {
        private Registro2120()
        { }

        /// <summary>
        /// All seven parameters are decimals, so the compiler cannot catch a misordered argument in
        /// Build. The order here must match the property order that Build and ObterLinha use.
        /// </summary>
        private Registro2120(decimal isentas, decimal naotributadas, decimal parcelabasecalculoreduzida, decimal deferidas, decimal suspensas, decimal substituicaotributaria, decimal outras)
        {
            Isentas = isentas;
            NaoTributadas = naotributadas;
            ParcelaBaseCalculoReduzida = parcelabasecalculoreduzida;
            // The parameter named deferidas fills the Diferidas property.
            Diferidas = deferidas;
            Suspensas = suspensas;
            SubstituicaoTributaria = substituicaotributaria;
            Outras = outras;
        }

        public string Tipo { get { return "2120"; } }
        public decimal Isentas { get; protected set; }
        public decimal NaoTributadas { get; protected set; }
        public decimal ParcelaBaseCalculoReduzida { get; protected set; }
        public decimal Diferidas { get; protected set; }
        public decimal Suspensas { get; protected set; }
        public decimal SubstituicaoTributaria { get; protected set; }
        public decimal Outras { get; protected set; }

        public static Registro2120 Criar()
        {
            return new Registro2120();
        }

        protected Registro2120 Build()
        {
            return new Registro2120(Isentas, NaoTributadas, ParcelaBaseCalculoReduzida, Diferidas, Suspensas,
                SubstituicaoTributaria, Outras);
        }

        public Registro2120 ComIsentas(decimal isentas)
        {
            Isentas = isentas;
            return Build();
        }

        public Registro2120 ComNaoTributadas(decimal naotributadas)
        {
            NaoTributadas = naotributadas;
            return Build();
        }

        public Registro2120 ComParcelaBaseCalculoReduzida(decimal parcelabasecalculoreduzida)
        {
            ParcelaBaseCalculoReduzida = parcelabasecalculoreduzida;
            return Build();
        }

        /// <summary>
        /// ComDeferidas is the setter for Diferidas, and this class has no method named
        /// ComDiferidas.
        /// </summary>
        public Registro2120 ComDeferidas(decimal deferidas)
        {
            Diferidas = deferidas;
            return Build();
        }

        public Registro2120 ComSuspensas(decimal suspensas)
        {
            Suspensas = suspensas;
            return Build();
        }

        public Registro2120 ComSubstituicaoTributaria(decimal substituicaotributaria)
        {
            SubstituicaoTributaria = substituicaotributaria;
            return Build();
        }

        public Registro2120 ComOutras(decimal outras)
        {
            Outras = outras;
            return Build();
        }

        /// <summary>
        /// Writes Tipo and then the seven amounts from Isentas to Outras, each through
        /// FormatarNumerico with 2, and ends with Formatos.Delimitador. For example, a record where
        /// only ComIsentas was called still passes six zero amounts to FormatarNumerico.
        /// </summary>
        public string ObterLinha()
        {
            string Linha = string.Empty;
            Linha += Formatos.FormatarAlfanumerico(Tipo);
            Linha += Formatos.FormatarNumerico(Isentas, 2);
            Linha += Formatos.FormatarNumerico(NaoTributadas, 2);
            Linha += Formatos.FormatarNumerico(ParcelaBaseCalculoReduzida, 2);
            Linha += Formatos.FormatarNumerico(Diferidas, 2);
            Linha += Formatos.FormatarNumerico(Suspensas, 2);
            Linha += Formatos.FormatarNumerico(SubstituicaoTributaria, 2);
            Linha += Formatos.FormatarNumerico(Outras, 2);
            Linha += Formatos.Delimitador;

            return Linha;
        }
    }
}
