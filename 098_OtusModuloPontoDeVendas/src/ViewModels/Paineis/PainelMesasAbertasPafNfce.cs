/*
 * Left-hand panel that lists open tables or accounts taken from the restaurant service and can
 * print them. Load shows a loader, clears the list and asks the service for open entries. On the
 * main thread it then either fills the list and focuses it, or shows the error and closes the
 * panel. Imprimir builds a management report from the listed items and sends it to the non-fiscal
 * printer on a background task. Afterwards it hides the loader on the captured synchronization
 * context and goes back. The panel can be left at any time with F2.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Services;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelMesasAbertasPafNfce : PainelInteracao<PainelIdentificacaoPafNfce>
    {
        private readonly IWService _service;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;

        #region Properties

        /// <summary>
        /// Shared by Load, which fills it, and by Imprimir, which reads its items for the report.
        /// </summary>
        public Lista<MesaContaAbertaDto> MesasContasAbertas { get; protected set; } =
            new Lista<MesaContaAbertaDto>();

        public string Tipo => DadosSistema.TipoRestaurante;

        public override string Titulo => $"{DadosSistema.TipoMesaContaPlural} abertas";

        public ICommand ImprimirCommand { get; set; }

        #endregion Properties

        #region Construtores
        /// <summary>
        /// With this constructor the service, the printer and ImprimirCommand stay null.
        /// </summary>
        public PainelMesasAbertasPafNfce()
        {
        }

        public PainelMesasAbertasPafNfce(Seletor<IPainel> seletor, IWService service, IImpressoraNaoFiscalService impressoraNaoFiscalService) : base(seletor)
        {
            _service = service;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            ImprimirCommand = new AsyncCommand(Imprimir, PodeImprimir);
        }
        #endregion Construtores

        private bool PodeImprimir()
        {
            // Printing is offered only when the list reports at least one entry through Numero.
            return MesasContasAbertas.IsNotNull() && MesasContasAbertas.Numero > 0;
        }

        private Task Imprimir()
        {
            // Errors from building or printing the report are caught and shown inside the task, so
            // the continuation gets a completed task and goes back.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    var relatorioGerencialString =
                        RelatorioGerencialRestauranteService.RetornarInformacoesRelatorioGerencialMesasContasAbertas(MesasContasAbertas.Itens);

                    _impressoraNaoFiscalService.Imprimir(relatorioGerencialString);
                }
                catch (Exception ex)
                {
                    ex.ShowLastException("", false);
                }
            }).ContinueWith(task =>
            {
                LoaderProcessoService.EsconderLoader();

                if (task.IsFaulted)
                {
                    DialogoFactory.MostrarDialogoConfirma(task.Exception?.InnerException?.Message);
                }
                else
                {
                    Seletor.Voltar();
                }
            }, CancellationToken.None, TaskContinuationOptions.None,
                TaskScheduler.FromCurrentSynchronizationContext());
        }

        public override void Load()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            // Clearing before the request keeps stale rows from showing while the new data loads.
            MesasContasAbertas.Limpar();
            _service
                .Canal<IRestauranteModuleService, Task<IEnumerable<MesaContaAbertaDto>>>(service =>
                    service
                        .ObterMesasContasAbertas())
                .ContinueWith(task =>
                {
                    // The continuation runs on a pool thread; list and UI work is passed to
                    // ThreadPrincipal.Executar.
                    ThreadPrincipal.Executar(() =>
                    {
                        LoaderProcessoService.EsconderLoader();
                        if (task.IsFaulted)
                        {
                            task.Exception.ShowLastException("", false);
                            // A failed load closes the panel instead of leaving an empty list
                            // open.
                            FecharMethod();
                        }
                        else
                        {
                            MesasContasAbertas.Adicionar(task.Result);
                            // Selects the first entry, so the list has a current item when it gets
                            // focus.
                            MesasContasAbertas.PosicionarNoPrimeiro();
                            RecuperarFocoAsync();
                            // Notifies bindings so print availability is re-read once the list is
                            // filled.
                            RaisePropertyChanged(() => PodeImprimir());
                        }
                    });
                });
        }

        public override void UnLoad()
        {
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        protected override void F2Method()
        {
            Seletor.Voltar();
        }

        public override void Dispose()
        {
            // Only the list is released; the service and the printer are not disposed here.
            MesasContasAbertas.Dispose();
        }
    }
}
