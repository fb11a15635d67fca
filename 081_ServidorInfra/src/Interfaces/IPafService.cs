/*
 * Declares deleting records and recreating keys for cadastros, the latter scoped by a company
 * reference string.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Consultas;

namespace Servidor.Infra.Interfaces
{
    public interface IPafService
    {
        void ExcluirRegistrosPaf();
        void RecriarChavePafCadastros(string empresaReferencia);
    }
}
