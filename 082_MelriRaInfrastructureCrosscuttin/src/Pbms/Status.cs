/*
 * Outcome of a PBM command, Ok as 0 and Erro as -1, each with Descricao text.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms
{
    public enum Status
    {
        [Descricao("Comando executado")] Ok = 0,
        [Descricao("Erro ao executar comando")] Erro = -1,
    }
}
