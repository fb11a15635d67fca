/*
 * Per-product answer from a PBM: Aceite (0) or Recusa (-1), each with Descricao text.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms
{
    public enum StatusProduto
    {
        [Descricao("Aceite")]
        Aceite = 0,
        [Descricao("Recusa")]
        Recusa = -1
    }
}
