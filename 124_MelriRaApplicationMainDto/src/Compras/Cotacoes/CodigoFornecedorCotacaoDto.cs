/*
 * Maps a participant and a quotation item, both held as reference strings, to the supplier's own
 * code for that item.
 */
namespace MelriRa.Application.Main.Dto.Compras.Cotacoes
{
    public class CodigoFornecedorCotacaoDto
    {
        public virtual string ParticipanteReferencia { get; set; } = string.Empty;
        public virtual string ItemCotacaoReferencia { get; set; } = string.Empty;
        public virtual string CodigoFornecedor { get; set; } = string.Empty;
    }
}
