/*
 * Pairs a reference string with a decimal quantity. Unlike the neighbouring DTOs, the reference
 * field has no initializer and starts null.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
    public class ItemMesaContaParcialDto
    {
        string itemMesaContaReferencia;

        public string ItemMesaContaReferencia
        {
            get => itemMesaContaReferencia;
            set => itemMesaContaReferencia = value;
        }

        public decimal Quantidade { get; set; }
    }
}
