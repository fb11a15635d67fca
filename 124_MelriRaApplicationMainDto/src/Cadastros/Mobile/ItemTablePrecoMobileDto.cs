/*
 * Pairs a price with its reference string; virtual members let subclasses override both.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class ItemTablePrecoMobileDto
    {
        public virtual decimal Preco { get; set; }
        public virtual string PrecoReferencia { get; set; } = string.Empty;
    }
}
