/*
 * Carries one shipping option for a listing: carrier and size ids, fee, and active, free-shipping
 * and selected flags.
 */
namespace MelriRa.Application.Main.Dto.Shopees
{
    public class LogisticaDto
    {
        public string Nome { get; set; } = string.Empty;
        public int IdTamanho { get; set; }
        public decimal TaxaEnvio { get; set; }
        public bool Ativo { get; set; }
        public int IdTransportadora { get; set; }
        public bool FreteGratis { get; set; }
        public bool Selecionada { get; set; }
    }
}
