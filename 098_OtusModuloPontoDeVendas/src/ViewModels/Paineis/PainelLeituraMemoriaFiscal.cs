/*
 * Builds a form for printing a fiscal memory reading: a reading type combo with values "S" and
 * "C", and a "Por" combo whose choices are a date range or a Crz range, each holding its own start
 * and end fields. F2 runs F2MethodAsync, which shows a loader, calls IEcfService on a background
 * task with the range picked in the form, then, back on the calling synchronization context, hides
 * the loader and either shows the error or navigates back. The individual field items are kept in
 * fields so their values can be read when the command runs.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelLeituraMemoriaFiscal : PainelInteracao<PainelLeituraMemoriaFiscal>
    {
        private readonly IEcfService _ecfService;
        /// <summary>
        /// Options of the reading type combo; its ItemSelecionado supplies the type code sent to
        /// the ECF.
        /// </summary>
        private readonly Lista<IItemInteracao> _tiposLeituraMemoriaFiscal;
        /// <summary>
        /// Choices of the "Por" combo; the selected entry's Descricao decides between the date and
        /// Crz overloads.
        /// </summary>
        private readonly Lista<IItemInteracao> _intervaloDataCrz;
        private readonly ItemInteracaoInteiro _campoCrzInicial;
        private readonly ItemInteracaoInteiro _campoCrzFinal;
        private readonly ItemInteracaoDataHora _campoDataFinal;
        private readonly ItemInteracaoDataHora _campoDataInicial;

        /// <summary>
        /// Satisfies the new() constraint of PainelInteracao; it leaves every field and command
        /// unset.
        /// </summary>
        public PainelLeituraMemoriaFiscal()
        {
        }

        public PainelLeituraMemoriaFiscal(IEcfService ecfService, Seletor<IPainel> seletor) : base(seletor)
        {
            _ecfService = ecfService;
            var itemSimplificada = ItemInteracaoBase<ItemInteracaoTexto, string>.Criar()
                .ComDescricao("Simplificada")
                .ComValor("S")
                .Build();

            var itemCompleta = ItemInteracaoBase<ItemInteracaoTexto, string>.Criar()
                .ComDescricao("Completa")
                .ComValor("C")
                .Build();

            _tiposLeituraMemoriaFiscal = new Lista<IItemInteracao>();
            _tiposLeituraMemoriaFiscal.Adicionar(itemSimplificada, itemCompleta);
            Campos.Add(ItemInteracaoBase<ItemInteracaoComboBoxFocusable, Lista<IItemInteracao>>.Criar()
                .ComDescricao("Tipo de leitura")
                .ComValor(_tiposLeituraMemoriaFiscal)
                .Build());

            _campoDataInicial = ItemInteracaoBase<ItemInteracaoDataHora, DateTime>.Criar()
                .ComDescricao("Data inicial")
                .ComValor(DateTime.Now)
                .Build();

            _campoDataFinal = ItemInteracaoBase<ItemInteracaoDataHora, DateTime>.Criar()
                .ComDescricao("Data final")
                .ComValor(DateTime.Now)
                .Build();

            var intervalo = new Lista<IItemInteracao>();
            intervalo.Adicionar(_campoDataInicial, _campoDataFinal);

            var itemIntervalo = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                .ComDescricao("Data")
                .ComValor(intervalo)
                .Build();

            // Both Crz bounds start at 1, and both dates start at the current time.
            _campoCrzInicial = ItemInteracaoBase<ItemInteracaoInteiro, int>.Criar()
                .ComDescricao("Crz inicial")
                .ComValor(1)
                .Build();

            _campoCrzFinal = ItemInteracaoBase<ItemInteracaoInteiro, int>.Criar()
                .ComDescricao("Crz final")
                .ComValor(1)
                .Build();

            var crzs = new Lista<IItemInteracao>();
            crzs.Adicionar(_campoCrzInicial, _campoCrzFinal);

            var itemCrzs = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                .ComDescricao("Crz")
                .ComValor(crzs)
                .Build();

            _intervaloDataCrz = new Lista<IItemInteracao>();
            _intervaloDataCrz.Adicionar(itemIntervalo, itemCrzs);
            Campos.Add(ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                .ComDescricao("Por")
                .ComValor(_intervaloDataCrz)
                .Build());

            // Replaces the DelegateCommand made by the base constructor, so F2Method below is not
            // run by F2.
            F2Command = new AsyncCommand(F2MethodAsync, CanF2Method);
        }

        private async Task F2MethodAsync()
        {
            LoaderProcessoService.MostrarLoader("Emitindo leitura da memória fiscal");

            await Task.Factory.StartNew(() =>
            {
                // This wait runs on the worker task started above, not on the caller's thread; any
                // exception thrown in this block faults the task and is reported by the
                // continuation.
                _ecfService.AguardarEcfCarregado();
                var itemIntervaloCrz = HelperObject.To<ItemInteracaoComboBox>(_intervaloDataCrz.ItemSelecionado);
                var tipoLeituraMemoriaFiscal = HelperObject
                    .To<ItemInteracaoTexto>(_tiposLeituraMemoriaFiscal.ItemSelecionado)
                    .Valor;

                // The Crz range is chosen by matching the item's description text; any other
                // selection uses the date range.
                if (itemIntervaloCrz.Descricao == "Crz")
                    _ecfService.EmitirLeituraMemoriaFiscal(tipoLeituraMemoriaFiscal, _campoCrzInicial.Valor,
                        _campoCrzFinal.Valor);
                else
                    _ecfService.EmitirLeituraMemoriaFiscal(tipoLeituraMemoriaFiscal, _campoDataInicial.Valor,
                        _campoDataFinal.Valor);
            })
                .ContinueWith(task =>
                {
                    // Runs whether the work succeeded or failed, so the loader is hidden in both
                    // cases; it is scheduled on the synchronization context current when
                    // F2MethodAsync started.
                    LoaderProcessoService.EsconderLoader();
                    // Shows the message of the first inner exception of the AggregateException.
                    if (task.IsFaulted)
                        DialogoFactory.MostrarDialogoConfirma(task.Exception?.InnerException?.Message,
                            alinhamento: HorizontalAlignment.Center);
                    else
                        Seletor.Voltar();
                },
                    System.Threading.CancellationToken.None,
                    TaskContinuationOptions.None,
                    TaskScheduler.FromCurrentSynchronizationContext());
        }

        protected override void F2Method()
        {
        }

        public override string Titulo => "Imprimir leitura da memória fiscal";

        /// <summary>
        /// These overrides do nothing and do not call the base implementations.
        /// </summary>
        public override void Load()
        {
        }

        public override void UnLoad()
        {
        }

        /// <summary>
        /// DevExpress AsyncCommand reports CanExecute as false while it is running, unless multiple
        /// execution is allowed, so going back is refused during a reading as well as whenever
        /// CanF2Method is false.
        /// </summary>
        public override bool PodeVoltar()
        {
            return F2Command.CanExecute(null);
        }
        public override void Dispose()
        {
        }
    }
}
