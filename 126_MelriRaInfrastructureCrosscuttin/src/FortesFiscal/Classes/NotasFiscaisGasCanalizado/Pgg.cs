/*
 * Represents a PGG record holding only a process code, written after the type code through
 * FormatarAlfanumerico with 5. Criar gives an empty record, and ComCodigoProcesso sets the
 * receiver and returns a copy from Build; Cgc keeps a sequence of these.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisGasCanalizado
{
    public class Pgg : IRegistro
    {
        private Pgg()
        {
        }

        private Pgg(string codigoprocesso)
        {
            CodigoProcesso = codigoprocesso;
        }

        public string Tipo
        {
            get { return "PGG"; }
        }

        public string CodigoProcesso { get; protected set; }

        public string ObterLinha()
        {
            return Tipo +
                   Formatos.FormatarAlfanumerico(CodigoProcesso, 5);
        }

        protected Pgg Build()
        {
            return new Pgg(CodigoProcesso);
        }

        public static Pgg Criar()
        {
            return new Pgg();
        }

        /// <summary>
        /// The code is stored as given; this method neither trims nor checks it.
        /// </summary>
        public Pgg ComCodigoProcesso(string codigoprocesso)
        {
            CodigoProcesso = codigoprocesso;

            return Build();
        }
    }
}
