/*
 * Holds one named cost share: a description and its decimal value.
 */
namespace MelriRa.Application.Main.Dto.Compras.Cotacoes
{
    public class ParcelaCustoApuracaoDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual decimal Valor { get; set; }
    }
}
