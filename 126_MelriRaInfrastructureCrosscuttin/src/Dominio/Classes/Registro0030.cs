/*
 * Models a 0030 record that holds one party's registration number, name, address, municipality
 * code, state and state registration, and renders it as a text line. It follows the same flow as
 * the other records. Criar returns an empty instance, each Com method assigns to the current
 * object and returns a copy made by Build, and ObterLinha concatenates the formatted fields in a
 * fixed order with a closing delimiter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0030 : IRegistro
    {
        #region Properties
        public string Tipo
        {
            get { return "0030"; }
        }
        public string Inscricao { get; protected set; }
        public string RazaoSocial { get; protected set; }
        public string Endereco { get; protected set; }
        public int CodigoMunicipio { get; protected set; }
        public string UF { get; protected set; }
        public string InscricaoEstadual { get; protected set; }
        #endregion

        #region .ctors
        /// <summary>
        /// Reached only through Criar. Strings start null and CodigoMunicipio starts at 0.
        /// </summary>
        private Registro0030() { }
        private Registro0030(string inscricao, string razaosocial, string endereco, int codigomunicipio, string uf, string inscricaoestadual)
        {
            this.Inscricao = inscricao;
            this.RazaoSocial = razaosocial;
            this.Endereco = endereco;
            this.CodigoMunicipio = codigomunicipio;
            this.UF = uf;
            this.InscricaoEstadual = inscricaoestadual;
        }
        #endregion

        #region Methods
        public static Registro0030 Criar()
        {
            return new Registro0030();
        }
        /// <summary>
        /// Copies all six values into a new object through the private constructor. The current
        /// object keeps them too, so earlier references in a chain also see each change.
        /// </summary>
        protected Registro0030 Build()
        {
            return new Registro0030(this.Inscricao, this.RazaoSocial, this.Endereco, this.CodigoMunicipio, this.UF, this.InscricaoEstadual);
        }
        /// <summary>
        /// No validation is done here or in the other Com methods, so null or empty text is stored
        /// and passed to the formatter as given.
        /// </summary>
        public Registro0030 ComInscricao(string inscricao)
        {
            this.Inscricao = inscricao;
            return Build();
        }
        public Registro0030 ComRazaoSocial(string razaosocial)
        {
            this.RazaoSocial = razaosocial;
            return Build();
        }
        public Registro0030 ComEndereco(string endereco)
        {
            this.Endereco = endereco;
            return Build();
        }
        public Registro0030 ComCodigoMunicipio(int codigomunicipio)
        {
            this.CodigoMunicipio = codigomunicipio;
            return Build();
        }
        public Registro0030 ComUF(string uf)
        {
            this.UF = uf;
            return Build();
        }
        public Registro0030 ComInscricaoEstadual(string inscricaoestadual)
        {
            this.InscricaoEstadual = inscricaoestadual;
            return Build();
        }
        /// <summary>
        /// Tipo comes first and Formatos.Delimitador last. RazaoSocial gets 150 as its second
        /// argument and every other field gets 0, including UF, which the 0020 record passes with
        /// 2.
        /// </summary>
        public string ObterLinha()
        {
            return string.Concat(
                Formatos.FormatarAlfanumerico(Tipo, 0),
                Formatos.FormatarAlfanumerico(Inscricao, 0),
                Formatos.FormatarAlfanumerico(RazaoSocial, 150),
                Formatos.FormatarAlfanumerico(Endereco, 0),
                Formatos.FormatarNumerico(CodigoMunicipio, 0),
                Formatos.FormatarAlfanumerico(UF, 0),
                Formatos.FormatarAlfanumerico(InscricaoEstadual, 0),
                Formatos.Delimitador
            );
        }
        #endregion
    }
}
