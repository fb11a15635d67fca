/*
 * Adds typed note events to PainelLancamentoCodigo. Both note commands end up publishing a
 * TObservacao built from the note text and then clearing TextoObservacao.
 */
using System;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Restaurante
{
    public class PainelLancamentoCodigo<TObservacao> : PainelLancamentoCodigo where TObservacao : class
    {
        public PainelLancamentoCodigo(Seletor<IPainel> seletor, IEventPublisher eventPublisher,
            IRepositoryRead<ObservacaoRestaurante> observacaoRestauranteRepositoryRead,
            IMenuRapidoRepositoryRead menuRapidoRepositoryRead) : base(seletor, eventPublisher,
            observacaoRestauranteRepositoryRead, menuRapidoRepositoryRead)
        {
            // Both commands can always execute. A picked ObservacaoViewModel is routed through the
            // typed-text path using its Descricao.
            AdicionarObservacaoCommand = new AsyncCommand<ObservacaoViewModel>(AdicionarObservacao, x => true);
            AdicionarObservacaoDigitadaCommand = new AsyncCommand<string>(AdicionarObservacaoDigitada, x => true);
        }

        private async Task AdicionarObservacao(ObservacaoViewModel arg)
        {
            await AdicionarObservacaoDigitada(arg.Descricao);
        }

        private async Task AdicionarObservacaoDigitada(string arg)
        {
            await Task.Factory.StartNew(() =>
            {
                // TObservacao must have a public constructor that takes just the string. It is
                // created and published inside a task started by Task.Factory.StartNew.
                EventPublisher.Publish(Activator.CreateInstance(typeof(TObservacao), new object[] { arg }) as TObservacao);
            });

            // Runs after the publish task finishes. If construction or publishing throws, the
            // await rethrows and the text is kept.
            TextoObservacao = string.Empty;
        }
    }
}
