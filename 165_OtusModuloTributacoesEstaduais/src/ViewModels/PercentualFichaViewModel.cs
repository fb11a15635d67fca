/*
 * A form view-model with callback support whose two type arguments are both PercentualViewModel;
 * it adds no members of its own.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class PercentualFichaViewModel : FichaBaseCallBack<PercentualViewModel, PercentualViewModel>
    {
    }
}
