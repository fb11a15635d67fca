/*
 * Header record holding only the company inscription; ObterLinha writes the type code 0000, that
 * inscription and the delimiter.
 */
#region

using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0000 : IRegistro
    {
        #region Propriedades

        public string Tipo => "0000";

        public string InscricaoEmpresa { get; protected set; }

        #endregion

        #region Construtor

        private Registro0000()
        {
        }

        private Registro0000(string inscricaoempresa)
        {
            InscricaoEmpresa = inscricaoempresa;
        }

        protected Registro0000 Build() => new(InscricaoEmpresa);

        #endregion

        #region Metodos Estaticos

        public static Registro0000 Criar() => new();

        #endregion

        #region Metodos

        /// <summary>
        /// Sets InscricaoEmpresa on this instance and returns a new copy from Build, so both carry
        /// the value; a record taken straight from Criar has a null InscricaoEmpresa.
        /// </summary>
        public Registro0000 ComInscricaoEmpresa(string inscricaoempresa)
        {
            InscricaoEmpresa = inscricaoempresa;
            return Build();
        }

        public string ObterLinha()
            => Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(InscricaoEmpresa, 0) +
                Formatos.Delimitador;

        #endregion
    }
}
