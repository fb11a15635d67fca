/*
 * Holds a barcode and a description, both starting empty.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Scanntech
{
	public class ProdutoDto
    {
        public string CodigoBarras { get; set; } = string.Empty;
        public string Descricao { get; set; } = string.Empty;
    }
}
