namespace MelriRa.Infrastructure.Crosscutting.Enum.IMendes
{
    /// <summary>
    /// The tax regime band of a company as the IMendes service asks for it.
    /// </summary>
    public enum CodigoFaixa
    {
        LucroReal = 0,
        LucroPresumido = 1,
        B = 2,
        A = 3,
        C = 4,
        Nenhum_Dos_Simples = 5,
        Todos_Os_Simples = 6,
        Faixa1 = 7
    }
}
