namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Where a service of an NFS-e is provided.
    /// </summary>
    public enum TiposModoPrestacao
    {
        Domicilio = 0,
        Local = 1,
        Exercicio_Incompleto = 2,
        Em_Domicilio = 3
    }
}
