/*
 * Situations of a cheque. Each is given an explicit value from 0 to 10, with no gaps and no shared
 * values.
 */
namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The situation of a cheque.
    /// </summary>
    public enum SituacaoCheque
    {
        Emitido = 0,
        Devolvido = 1,
        Repassado = 2,
        PreDatado = 3,
        Recebido = 4,
        Pendente = 5,
        Compensado = 6,
        Todos = 7,
        Depositado = 8,
        Aguardando = 9,
        EmAberto = 10
    }
}
