/*
 * Lists all emitters, fetches one by id, and passes a whole EmitenteModel to AtualizarLocal.
 */
using CardapioService.Models;
using System.Collections.Generic;

namespace CardapioService.Repositories
{
    public interface IEmitenteRepository
    {
        List<EmitenteModel> Obter();
        EmitenteModel Obter(string idEmitente);
        void AtualizarLocal(EmitenteModel idEmitente);
    }
}
