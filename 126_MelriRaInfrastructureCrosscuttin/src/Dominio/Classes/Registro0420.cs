/*
 * Holds one accounting group code and renders it as a 0420 line. Criar returns an empty object;
 * ComCodigoGrupoContabil stores the code and returns a copy made by Build. ObterLinha writes the
 * type, the code and the delimiter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0420 : IRegistro
    {
        #region Constructors
        private Registro0420() { }
        private Registro0420(string codigogrupocontabil)
        {
            CodigoGrupoContabil = codigogrupocontabil;
        }
        #endregion

        #region Properties
        public string Tipo
        {
            get { return "0420"; }
        }
        public string CodigoGrupoContabil { get; protected set; }
        #endregion

        #region Methods
        public static Registro0420 Criar()
        {
            return new Registro0420();
        }

        /// <summary>
        /// Copies the single value into a new object.
        /// </summary>
        protected Registro0420 Build()
        {
            return new Registro0420(
                CodigoGrupoContabil);
        }

        public Registro0420 ComCodigoGrupoContabil(string codigogrupocontabil)
        {
            CodigoGrupoContabil = codigogrupocontabil;
            return Build();
        }

        public string ObterLinha()
        {
            // If no code was set, the field passed here is null.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(CodigoGrupoContabil, 0) +
                Formatos.Delimitador;
        }
        #endregion
    }
}
