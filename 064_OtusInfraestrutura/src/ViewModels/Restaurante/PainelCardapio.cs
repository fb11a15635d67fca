/*
 * A menu panel that is generic over the sale event type T and the observation event type
 * TObservacao. Both event types are built by reflection from a single constructor argument. It
 * sets up four commands: selling an item, Ctrl+F2 to switch to the code-entry panel while
 * Habilitado is true, and two async observation commands. The command for a chosen observation
 * forwards only its text to the command for typed text, which publishes it and then clears
 * TextoObservacao. PublicarEventoVenderItemCardapio records ItemVendido before publishing the sale
 * event.
 */
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Otus.Infraestrutura.ViewModels.Restaurante.Events;

namespace Otus.Infraestrutura.ViewModels.Restaurante
{
    public class PainelCardapio<T, TObservacao> : PainelCardapioBase 
        where T : class
        where TObservacao : class {
        #region P R O P R I E D A D E S

        #endregion

        #region C O N S T R U T O R

        public PainelCardapio(ICardapioRepositoryRead cardapioRepositoryRead,
            IEventPublisher eventPublisher,
            Seletor<IPainel> seletor)
            : base(cardapioRepositoryRead, eventPublisher, seletor)
        {
            // The predicate always allows execution. Passing false means the command does not use
            // CommandManager requery, which a constant predicate does not need.
            VenderCommand = new DelegateCommand<ItemCardapioViewModel>(Vender, x => true, false);
            CtrlF2Command = new DelegateCommand(
                AlterarParaLancamentoPorCodigo, () => Habilitado);

            AdicionarObservacaoCommand = new AsyncCommand<ObservacaoViewModel>(AdicionarObservacaoAsync);
            AdicionarObservacaoDigitadaCommand = new AsyncCommand<string>(AdicionarObservacaoDigitadaAsync);
        }

        #endregion        

        #region M É T O D O S

        protected virtual void AlterarParaLancamentoPorCodigo()
        {
            Seletor.Selecionar<PainelLancamentoCodigo>();
        }

        private async Task AdicionarObservacaoAsync(ObservacaoViewModel arg)
        {
            // Only Descricao is forwarded, so the published observation carries no group prefix.
            await AdicionarObservacaoDigitadaAsync(arg.Descricao);
        }

        private async Task AdicionarObservacaoDigitadaAsync(string arg)
        {
            // TObservacao must have a constructor taking a string. The text box is cleared only
            // after the publish task finishes.
            await Task.Factory.StartNew(() => EventPublisher.Publish(Activator.CreateInstance(typeof(TObservacao), arg) as TObservacao));
            TextoObservacao = string.Empty;
        }

        protected void PublicarEventoVenderItemCardapio(ItemCardapioViewModel itemCardapioViewModel)
        {
            // ItemVendido is set before publishing, so handlers of the event can already read it.
            ItemVendido = itemCardapioViewModel;
            // T must have a constructor that accepts an ItemCardapioViewModel, or
            // Activator.CreateInstance throws.
            EventPublisher.Publish(Activator.CreateInstance(typeof(T), itemCardapioViewModel) as T);
        }

        protected override void SelecionarOpcionais(Seletor<IPainel> seletor, ItemCardapioSelecionadoComponentesEvent e)
        {
            Console.Write("Teste");
        }
        #endregion
    }
}
