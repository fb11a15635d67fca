/*
 * Edit sheet for a bank-extract item, built on FichaBase over an ItemLancamentoViewModel and an
 * ItemExtratoViewModel, with "Edição: " as its title prefix. It keeps the injected event publisher
 * and exposes a save command.
 */
namespace Otus.Modulo.MovimentosConta.ViewModels
{
    using System.Windows.Input;
    using DevExpress.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Event;
    using Otus.Infraestrutura.ViewModels;

    public partial class ItemExtratoFichaViewModel : FichaBase<ItemLancamentoViewModel, ItemExtratoViewModel>
    {
        public ItemExtratoFichaViewModel(IEventPublisher eventPublisher) : base("Edição: ")
        {
            _eventPublisher = eventPublisher;
            // The save command runs Gravar when it fires.
            GravarCommand = new DelegateCommand(Gravar);
        }

        private readonly IEventPublisher _eventPublisher;

        public ICommand GravarCommand { get; set; }
    }
}
