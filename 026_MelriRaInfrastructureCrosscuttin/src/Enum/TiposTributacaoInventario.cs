namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Which items an inventory file lists by their taxation.
    /// </summary>
    public enum TiposTributacaoInventario
    {
        Todos = 0,
        TodosOsItens = 1,
        SubstituicaoTributaria = 2,
        Tributados = 3,
        NaoTributados = 4,
        ICMS = 5
    }
}
