namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The situation of a commission.
    /// </summary>
    public enum SituacaoComissao
    {
        Gerado = 0,
        Cancelado = 1,
        Efetivado = 2,
        Efetuado = 3,
        NaoEfetuado = 4,
        Pendente = 5,
        Aguardando = 6,
        Lancado = 7
    }
}
