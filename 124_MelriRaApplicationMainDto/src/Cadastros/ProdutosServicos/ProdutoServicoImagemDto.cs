/*
 * Pairs a product reference with image bytes. The reference is null until set, while Imagem starts
 * as an empty array.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
	public class ProdutoServicoImagemDto
	{
        /// <summary>
        /// Plain backing field; the property adds no checks or defaults.
        /// </summary>
        private string _produtoServicoReferencia;
        public string ProdutoServicoReferencia
        {
            get
            {
                return _produtoServicoReferencia;
            }
            set
            {
                _produtoServicoReferencia = value;
            }
        }
        public virtual byte[] Imagem { get; set; } = new byte[] { };
	}
}
