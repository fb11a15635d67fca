/*
 * Plain pair linking a menu reference and description to its position in an ordered listing.
 */
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;

namespace MelriRa.Application.Main.Dto.Cadastros.Cardapios
{
    public class ItemOrdemCardapioDto
    {
        public int Ordem { get; set; }
        public string CardapioReferencia { get; set; } = string.Empty;

        public string CardapioDescricao { get; set; } = string.Empty;
    }

}
