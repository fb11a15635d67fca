/*
 * Holds the seven decimal amounts of record type "4120" and renders them as one text line. A chain
 * starts at Criar, where every amount is zero, and then calls Com methods. Each Com method writes
 * its value into the current instance and returns a new copy built from all current values, so
 * values set earlier carry forward down the chain. ObterLinha joins the type code, the seven
 * amounts and the Formatos delimiter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes {
    public class Registro4120 : IRegistro {
        /// <summary>
        /// Reachable only through Criar, so every chain begins with all seven amounts at decimal
        /// zero.
        /// </summary>
        private Registro4120() { }

        /// <summary>
        /// Only Build calls this, to copy the full state. All seven parameters are decimals, so the
        /// argument order in Build must match this list; a swap would compile and silently move an
        /// amount into another field.
        /// </summary>
        private Registro4120(decimal isentas, decimal naotributadas, decimal parcelabasecalculoreduzida, decimal deferidas, decimal suspensas, decimal substituicaotributaria, decimal outras) {
            Isentas = isentas;
            NaoTributadas = naotributadas;
            ParcelaBaseCalculoReduzida = parcelabasecalculoreduzida;
            Diferidas = deferidas;
            Suspensas = suspensas;
            SubstituicaoTributaria = substituicaotributaria;
            Outras = outras;
        }

        public string Tipo { get { return "4120"; } }

        public decimal Isentas { get; protected set; }
        public decimal NaoTributadas { get; protected set; }
        public decimal ParcelaBaseCalculoReduzida { get; protected set; }
        public decimal Diferidas { get; protected set; }
        public decimal Suspensas { get; protected set; }
        public decimal SubstituicaoTributaria { get; protected set; }
        public decimal Outras { get; protected set; }

        public static Registro4120 Criar() {
            return new Registro4120();
        }

        /// <summary>
        /// Returns a new object, but the calling Com method has already changed this instance too.
        /// An earlier link in a chain therefore sees the same change as the returned copy.
        /// </summary>
        protected Registro4120 Build() {
            return new Registro4120(Isentas, NaoTributadas, ParcelaBaseCalculoReduzida, Diferidas, Suspensas, SubstituicaoTributaria, Outras);
        }

        public Registro4120 ComIsentas(decimal isentas) {
            Isentas = isentas;
            return Build();
        }

        public Registro4120 ComNaoTributadas(decimal naotributadas) {
            NaoTributadas = naotributadas;
            return Build();
        }

        public Registro4120 ComParcelaBaseCalculoReduzida(decimal parcelabasecalculoreduzida) {
            ParcelaBaseCalculoReduzida = parcelabasecalculoreduzida;
            return Build();
        }

        /// <summary>
        /// Stores the value in the Diferidas property.
        /// </summary>
        public Registro4120 ComDeferidas(decimal deferidas) {
            Diferidas = deferidas;
            return Build();
        }

        public Registro4120 ComSuspensas(decimal suspensas) {
            Suspensas = suspensas;
            return Build();
        }

        public Registro4120 ComSubstituicaoTributaria(decimal substituicaotributaria) {
            SubstituicaoTributaria = substituicaotributaria;
            return Build();
        }

        public Registro4120 ComOutras(decimal outras) {
            Outras = outras;
            return Build();
        }

        /// <summary>
        /// The layout is fixed: the type code, then Isentas through Outras in constructor order,
        /// each formatted with 2 passed to FormatarNumerico, and then Formatos.Delimitador.
        /// Reordering the concatenation changes the output layout.
        /// </summary>
        public string ObterLinha() {
            return Formatos.FormatarAlfanumerico(Tipo, 0) + Formatos.FormatarNumerico(Isentas, 2) + 
                Formatos.FormatarNumerico(NaoTributadas, 2) + Formatos.FormatarNumerico(ParcelaBaseCalculoReduzida, 2) +  
                Formatos.FormatarNumerico(Diferidas, 2) + Formatos.FormatarNumerico(Suspensas, 2) + 
                Formatos.FormatarNumerico(SubstituicaoTributaria, 2) + Formatos.FormatarNumerico(Outras, 2) + 
                Formatos.Delimitador;
        }
    }
}
