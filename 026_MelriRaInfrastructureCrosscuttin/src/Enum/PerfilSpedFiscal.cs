namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The profile of a SPED fiscal file (IND_PERFIL): A, B or C.
    /// </summary>
    public enum PerfilSpedFiscal
    {
        A = 0,
        B = 1,
        C = 2,
        PerfilA = A,
        Perfil_A = A,
        PerfilB = B,
        Perfil_C = C,
        Nenhum = 3,
        Completo = 4
    }
}
