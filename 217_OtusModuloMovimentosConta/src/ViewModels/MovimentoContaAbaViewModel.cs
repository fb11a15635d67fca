/*
 * Supplies the main-data tab for a movement by passing its title, subtitle and
 * MovimentoContaViewModel to AbaPrincipalViewModelBase. It adds no behaviour of its own.
 */
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.MovimentosConta.ViewModels
{
    public class MovimentoContaAbaViewModel : AbaPrincipalViewModelBase
    {
        public MovimentoContaAbaViewModel(MovimentoContaViewModel movimentoContaViewModel)
            : base("MOVIMENTAÇÃO", "Dados principais", movimentoContaViewModel)
        {
        }
    }
}
