/*
 * Generates the fiscal file defined by Ato COTEPE/ICMS 17/04 for either a date range or a COO
 * range, chosen through a nested combo. The outer "Por" field picks "Data" or "Coo", and each of
 * those holds its own pair of start and end fields. The panel replaces the base F2 command with an
 * AsyncCommand, so generation runs in a background task while a loader is shown. The continuation
 * then reports either the generated file name or the error on the captured UI context. All fields
 * are built once in the constructor, and Load and UnLoad leave them untouched, so entered values
 * carry over between visits.
 */
using System;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelArquivoAtoCotepe1704 : PainelInteracao<PainelArquivoAtoCotepe1704>
    {
        private readonly IEcfService _ecfService;
        private readonly ItemInteracaoDataHora _campoDataInicial;
        private readonly ItemInteracaoDataHora _campoDataFinal;
        /// <summary>
        /// The two options of the "Por" combo; its ItemSelecionado decides which range is sent.
        /// </summary>
        private readonly Lista<IItemInteracao> _intervaloDataCoo;
        private readonly ItemInteracaoInteiro _campoCooInicial;
        private readonly ItemInteracaoInteiro _campoCooFinal;

        public PainelArquivoAtoCotepe1704()
        {
        }

        public PainelArquivoAtoCotepe1704(IEcfService ecfService, Seletor<IPainel> seletor) : base(seletor)
        {
            _ecfService = ecfService;

            // Both date fields start at the moment the panel is constructed, not when it is
            // opened.
            _campoDataInicial = ItemInteracaoDataHora.Criar()
                .ComDescricao("Data inicial")
                .ComValor(DateTime.Now)
                .Build();

            _campoDataFinal = ItemInteracaoDataHora.Criar()
                .ComDescricao("Data final")
                .ComValor(DateTime.Now)
                .Build();

            var itensIntervaloData = new Lista<IItemInteracao>();

            itensIntervaloData.Adicionar(_campoDataInicial, _campoDataFinal);

            var intervaloData = ItemInteracaoComboBox.Criar()
                .ComDescricao("Data")
                .ComValor(itensIntervaloData)
                .Build();

            // Both COO fields start at 1, which is a single-document range.
            _campoCooInicial = ItemInteracaoInteiro.Criar()
                .ComDescricao("Coo inicial")
                .ComValor(1)
                .Build();

            _campoCooFinal = ItemInteracaoInteiro.Criar()
                .ComDescricao("Coo final")
                .ComValor(1)
                .Build();

            var itensIntervaloCoo = new Lista<IItemInteracao>();

            itensIntervaloCoo.Adicionar(_campoCooInicial, _campoCooFinal);

            var intervaloCoo = ItemInteracaoComboBox.Criar()
                .ComDescricao("Coo")
                .ComValor(itensIntervaloCoo)
                .Build();

            _intervaloDataCoo = new Lista<IItemInteracao>();

            _intervaloDataCoo.Adicionar(intervaloData, intervaloCoo);

            Campos.Add(
                ItemInteracaoComboBoxFocusable.Criar()
                    .ComDescricao("Por")
                    .ComValor(_intervaloDataCoo)
                    .Build());

            // Replaces the command set up by the base class, which is why F2Method below is empty.
            F2Command = new AsyncCommand(F2MethodAsync, CanF2Method);
        }

        protected override void F2Method()
        {
        }

        public override string Titulo => "Gerar arquivo conforme estabelecido no Ato COTEPE/ICMS 17/04";

        private async Task F2MethodAsync()
        {
            LoaderProcessoService.MostrarLoader("Gerando arquivo Ato COTEPE/ICMS 17/04");

            await Task.Factory
                .StartNew(
                    () =>
                    {
                        // Runs inside the background task, before either generation call.
                        _ecfService.AguardarEcfCarregado();

                        // The branch is chosen by comparing the description text, so any selection
                        // whose label is not exactly "Coo" falls through to the date range.
                        if (_intervaloDataCoo.ItemSelecionado.To<ItemInteracaoComboBox>().Descricao == "Coo")
                        {
                            return _ecfService.GerarArquivoAtoCotepe1704(
                                _campoCooInicial.Valor,
                                _campoCooFinal.Valor);
                        }

                        // Date path, reached when "Data" is selected.
                        return _ecfService.GerarArquivoAtoCotepe1704(_campoDataInicial.Valor, _campoDataFinal.Valor);
                    })
                .ContinueWith(
                    (task) =>
                    {
                        LoaderProcessoService.EsconderLoader();

                        if (task.IsFaulted)
                        {
                            // A faulted task wraps the failure in an AggregateException, so the
                            // inner message is shown; the panel then stays open so the range can
                            // be corrected.
                            DialogoFactory.MostrarDialogoConfirma(
                                task.Exception?.InnerException?.Message,
                                false);

                            return;
                        }

                        // task.Result is the value returned by GerarArquivoAtoCotepe1704, shown as
                        // the produced file, and the panel returns to the previous one only on
                        // this success path.
                        DialogoFactory.MostrarDialogoConfirma($"Arquivo {task.Result} gerado com sucesso.", false);

                        Seletor.Voltar();
                    },
                    TaskScheduler.FromCurrentSynchronizationContext());
        }

        public override void Load()
        {
        }

        public override void UnLoad()
        {
        }

        public override bool PodeVoltar()
        {
            // Leaving is allowed under the same condition that enables generation.
            return F2Command.CanExecute(null);
        }

        public override void Dispose()
        {
        }
    }
}
