using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Which ABC Farma price list an import takes its prices from.
    /// </summary>
    public enum TipoPrecoAbcFarma
    {
        [Descricao("Preço de fábrica")]
        PrecoFabrica = 0
    }
}
