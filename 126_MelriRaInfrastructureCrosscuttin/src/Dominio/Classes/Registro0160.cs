/*
 * Holds a short code and a group description and renders them as a 0160 line. Callers start from
 * Criar and chain ComCodigoReduzido and ComDescricaoGrupo. Each call writes to the current object
 * and returns a copy made by Build. ObterLinha joins the type, the code, the description and the
 * delimiter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0160 : IRegistro
    {
        #region Constructors
        private Registro0160() { }
        private Registro0160(string codigoreduzido, string descricaogrupo)
        {
            CodigoReduzido = codigoreduzido;
            DescricaoGrupo = descricaogrupo;
        }
        #endregion

        #region Properties
        public string Tipo
        {
            get { return "0160"; }
        }
        public string CodigoReduzido { get; protected set; }
        public string DescricaoGrupo { get; protected set; }
        #endregion

        #region Methods
        public static Registro0160 Criar()
        {
            return new Registro0160();
        }

        /// <summary>
        /// Copies both values into a new object; the code comes first, matching the constructor
        /// parameters.
        /// </summary>
        protected Registro0160 Build()
        {
            return new Registro0160(
                CodigoReduzido,
                DescricaoGrupo);
        }

        public Registro0160 ComCodigoReduzido(string codigoreduzido)
        {
            CodigoReduzido = codigoreduzido;
            return Build();
        }

        public Registro0160 ComDescricaoGrupo(string descricaogrupo)
        {
            DescricaoGrupo = descricaogrupo;
            return Build();
        }

        public string ObterLinha()
        {
            // Reordering these terms moves columns in the output line.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(CodigoReduzido, 0) +
                Formatos.FormatarAlfanumerico(DescricaoGrupo, 0) +
                Formatos.Delimitador;
        }
        #endregion
    }
}
