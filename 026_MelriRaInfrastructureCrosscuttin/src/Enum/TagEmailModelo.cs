using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Tags that an e-mail template may hold; each is replaced by its value when the e-mail goes
    /// out.
    /// </summary>
    public enum TagEmailModelo
    {
        [Descricao("[DATA_ATUAL_EXTENSO]")]
        DATA_ATUAL_EXTENSO
    }
}
