/*
 * Defines the single tab of the record form, giving it a title and caption and the field view
 * model it edits.
 */
#region Usings
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
#endregion
namespace Otus.Modulo.MensagensWhatsappModelo.ViewModels
{
    public class MensagemWhatsappModeloAbaViewModel : AbaPrincipalViewModelBase
    {
        public MensagemWhatsappModeloAbaViewModel(IViewModelPrincipal viewModel) : base("MODELOS DE MENSAGEM", "Dados principais", viewModel)
        {
        }
    }
}
