/*
 * Models a 6000 record holding an entry-kind string, an integer standard entry code, a locator, an
 * RttFcont string and one nested Registro6100. Unlike most records here, it exposes a public
 * constructor that takes every field, besides Criar and the fluent Com methods that set the
 * receiver and return a Build copy. ObterLinha writes only the scalar fields and leaves out the
 * nested Registro6100.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro6000 : IRegistro
    {
        private Registro6000() { }

        public Registro6000(
            string tipoLancamento,
            int codigoLancamentoPadrao,
            string localizador,
            string rttFcont,
            Registro6100 registro6100
        )
        {
            TipoLancamento = tipoLancamento;
            CodigoLancamentoPadrao = codigoLancamentoPadrao;
            Localizador = localizador;
            RttFcont = rttFcont;
            Registro6100 = registro6100;
        }

        protected Registro6000 Build()
        {
            // Passes the Registro6100 reference unchanged, so the copy and the original point to
            // the same nested record.
            return new Registro6000(
                TipoLancamento,
                CodigoLancamentoPadrao,
                Localizador,
                RttFcont,
                Registro6100);
        }

        public string Tipo => "6000";

        public string TipoLancamento { get; protected set; }

        public int CodigoLancamentoPadrao { get; protected set; }

        public string Localizador { get; protected set; }

        public string RttFcont { get; protected set; }

        public Registro6100 Registro6100 { get; protected set; }


        /// <summary>
        /// Starts from all defaults: null strings, a zero code and no nested Registro6100.
        /// </summary>
        public static Registro6000 Criar()
        {
            return new Registro6000();
        }

        public Registro6000 ComTipoLancamento(string tipoLancamento)
        {
            TipoLancamento = tipoLancamento;
            return Build();
        }

        public Registro6000 ComCodigoLancamentoPadrao(int codigoLancamentoPadrao)
        {
            CodigoLancamentoPadrao = codigoLancamentoPadrao;
            return Build();
        }

        public Registro6000 ComLocalizador(string localizador)
        {
            Localizador = localizador;
            return Build();
        }

        public Registro6000 ComRttFcont(string rttFcont)
        {
            RttFcont = rttFcont;
            return Build();
        }

        public Registro6000 ComRegistro6100(Registro6100 registro6100)
        {
            Registro6100 = registro6100;
            return Build();
        }

        public string ObterLinha()
        {
            // CodigoLancamentoPadrao goes through the integer formatter of a separate Formatos
            // class rather than the one used for the other fields. An unset code is written as
            // zero.
            return $"{Formatos.FormatarAlfanumerico(Tipo, 0)}" +
                   $"{Formatos.FormatarAlfanumerico(TipoLancamento, 0)}" +
                   $"{FortesFiscal.Formatos.FormatarInteiro(CodigoLancamentoPadrao)}" +
                   $"{Formatos.FormatarAlfanumerico(Localizador, 0)}" +
                   $"{Formatos.FormatarAlfanumerico(RttFcont, 0)}" +
                   $"{Formatos.Delimitador}";
        }
    }
}
