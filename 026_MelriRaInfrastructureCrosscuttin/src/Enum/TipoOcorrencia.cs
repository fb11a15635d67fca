using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// What happened to a table/account item, as its occurrence records it.
    /// </summary>
    public enum TipoOcorrencia
    {
        [Descricao("Transferência")]
        Transferencia = 0
    }
}
