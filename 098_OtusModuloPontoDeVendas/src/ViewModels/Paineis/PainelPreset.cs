/*
 * Publishes a preset on F2. It takes the item selected in the inherited _listaBicos and the value
 * in the inherited _valor, wraps them in a PresetRequest sent through the event publisher,
 * confirms to the user and returns to the previous panel.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObjects;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelPreset : PainelBicosValor
    {
        public PainelPreset()
        {
        }

        public PainelPreset(IWService service, IEventPublisher eventPublisher,
            Seletor<IPainel> seletor)
            : base("Valor", service, eventPublisher, seletor)
        {
        }

        protected override void F2Method()
        {
            // The selected entry is expected to be an ItemInteracaoTexto, and its Valor becomes
            // the first argument of PresetRequest.
            var itemTeclado = _listaBicos.ItemSelecionado as ItemInteracaoTexto;

            var valor = _valor.Valor;

            _eventPublisher.Publish(new PresetRequest(itemTeclado.Valor,valor));

            // The dialog follows Publish directly, and nothing in this method waits for a reply
            // before showing it.
            DialogoFactory.MostrarDialogoConfirma("Preset enviado para o concentrador!",false);

            Seletor.Voltar();
        }
        
        public override string Titulo => "Preset";
    }
}
