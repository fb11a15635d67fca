/*
 * Renders a process code as one "PRA" line: the type tag followed by CodigoProcesso through
 * FormatarAlfanumerico with width 5. Criar gives an empty object and ComCodigoProcesso fills it.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisTelecomunicacao
{
    public class Pra: IRegistro
    {
        private Pra() { }

        private Pra(string codigoprocesso)
        {
            CodigoProcesso = codigoprocesso;
        }

        public string Tipo => "PRA";
        public string CodigoProcesso { get; protected set; }

        public string ObterLinha()
        {
            var linha = Tipo
                + Formatos.FormatarAlfanumerico(CodigoProcesso, 5);
            return linha;
        }

        protected Pra Build()
        {
            var objeto = new Pra(CodigoProcesso);
            return objeto;
        }

        public static Pra Criar()
        {
            var objeto = new Pra();
            return objeto;
        }

        /// <summary>
        /// Assigns on this object and also returns a separate copy from Build, so both hold the new
        /// code.
        /// </summary>
        public Pra ComCodigoProcesso(string codigoprocesso)
        {
            CodigoProcesso = codigoprocesso;
            return Build();
        }
    }
}
