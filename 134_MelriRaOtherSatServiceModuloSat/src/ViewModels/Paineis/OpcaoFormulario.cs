/*
 * Fills this form with three tabs, passed in the order activation, association and blocking.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace MelriRa.Other.SatService.Modulo.Sat.ViewModels.Paineis
{

    public class OpcaoFormulario : Formulario
    {
        public OpcaoFormulario(
            AtivacaoAbaViewModel ativacaoAbaViewModel,
            AssociacaoAbaViewModel associacaoAbaViewModel,
            BloqueioAbaViewModel bloqueioAbaViewModel)
        {
            AdicionarProjetarAbas(ativacaoAbaViewModel, associacaoAbaViewModel, bloqueioAbaViewModel);
        }

    }

}
