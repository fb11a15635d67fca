/*
 * Models a PFA record with a single CodigoProcesso, written after the PFA code with width 5. It is
 * created with Criar and ComCodigoProcesso, which assigns on the current object and returns a copy
 * from Build.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisAguaCanalizada
{
    public class Pfa : IRegistro
    {
        #region Construtores

        private Pfa()
        { }

        private Pfa(string codigoprocesso)
        {
            CodigoProcesso = codigoprocesso;
        }

        #endregion

        #region Propriedades
        public string Tipo { get { return "PFA"; } }
        public string CodigoProcesso { get; protected set; }
        #endregion

        #region Métodos

        public string ObterLinha()
        {
            return Tipo +
                Formatos.FormatarAlfanumerico(CodigoProcesso, 5);
        }

        #endregion

        #region Implementação Builder

        public static Pfa Criar()
        {
            return new Pfa();
        }

        protected Pfa Build()
        {
            return new Pfa(CodigoProcesso);
        }

        /// <summary>
        /// The receiver keeps the new code too; the returned copy is a separate object holding the
        /// same string.
        /// </summary>
        public Pfa ComCodigoProcesso(string codigoprocesso)
        {
            CodigoProcesso = codigoprocesso;

            return Build();
        }
        #endregion
    }
}
