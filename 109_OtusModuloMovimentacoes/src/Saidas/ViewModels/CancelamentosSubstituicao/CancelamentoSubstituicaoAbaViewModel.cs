/*
 * Tab that passes the base the fixed captions "Cancelamento" and "Chave de acesso" and the view
 * model it displays; it has no behavior of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.CancelamentosSubstituicao
{
    public class CancelamentoSubstituicaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public CancelamentoSubstituicaoAbaViewModel(IViewModelPrincipal viewModel)
            : base("Cancelamento", "Chave de acesso", viewModel)
        {
        }
    }
}
