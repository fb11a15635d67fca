using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Layout: Este registro identifica o final do bloco, sendo obrigatória sua informação.
    ///  Onde: Conter informações do tipo de registro, campo 02 e total de registros do bloco. Campo 03.
    /// </summary>
    public class Registro90 : IRegistro
    {
        #region Propriedades
        public string Tipo { get { return "90"; } }
        /// <summary>
        /// Settable directly, with no builder. The caller must count the block's lines before
        /// calling ObterLinha.
        /// </summary>
        public int NumeroRegistros { get; set; }
        #endregion

        #region Métodos
        /// <summary>
        /// Widths are 2 + 6 + 248 = 256. The count is padded with '0' in 6 positions.
        /// </summary>
        public string ObterLinha()
        {
            var linha = string.Empty;
            linha += this.Tipo;
            linha += Formatos.FormatarNumerico(this.NumeroRegistros, 6, false, '0');
            linha += Formatos.FormatarAlfanumerico("", 248);
            return linha;
        }

        #endregion

    }
}
