/*
 * Groups three string references describing one product used in an optical prescription: its
 * company product reference, object reference and product type. All are plain pass-through
 * properties over fields that start empty.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class ProdutoObjetoPrescricaoOticaDto
    {
        #region Propriedades

        public virtual string ProdutoServicoEmpresaReferencia
        {
            get
            {
                return produtoServicoEmpresaReferencia;
            }
            set
            {
                produtoServicoEmpresaReferencia = value;
            }
        }
        public virtual string ObjetoReferencia
        {
            get
            {
                return objetoReferencia;
            }
            set
            {
                objetoReferencia = value;
            }
        }
        public virtual string TipoProduto
        {
            get
            {
                return tipoProduto;
            }
            set
            {
                tipoProduto = value;
            }
        }

        /// <summary>
        /// These fields default to string.Empty, so an unset property returns "" rather than null.
        /// </summary>
        private string produtoServicoEmpresaReferencia = string.Empty;

        private string objetoReferencia = string.Empty;

        private string tipoProduto = string.Empty;


        #endregion
    }
}
