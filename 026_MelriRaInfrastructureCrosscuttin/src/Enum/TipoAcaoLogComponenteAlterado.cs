using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// What was done to a component of a composition, as its change log records it.
    /// </summary>
    public enum TipoAcaoLogComponenteAlterado
    {
        [Descricao("Adição")]
        Adicao = 0,
        [Descricao("Remoção")]
        Remocao = 1
    }
}
