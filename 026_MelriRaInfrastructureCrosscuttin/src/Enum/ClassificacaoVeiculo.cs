namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of a vehicle (traction unit, trailer, semi-trailer, ...).
    /// </summary>
    public enum ClassificacaoVeiculo
    {
        ALM = 0,
        Tracao = 1,
        Caminhao = 2,
        Reboque = 3,
        Semirreboque = 4
    }
}
