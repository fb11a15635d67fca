/*
 * Builds the boleto form for this view model and gives it two search callbacks, a function that
 * loads the accounts and the report printing service. CriarFormulario must run before Formulario
 * holds a form. One search runs through the process executor with a completion callback, and the
 * other continues on the task returned by the boleto service. Dispose releases the form before the
 * base class cleans up.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.GestaoBoletos.Interfaces;


namespace Otus.Modulo.GestaoBoletos.ViewModels.BoletoDetalhesViewModel
{
    public class BoletoViewModel : ViewModelValidationBase, IViewModelGestaoBoleto
    {
        private readonly IWService _service;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        private readonly IExecutarProcessoService _executarProcessoService;

        public Formulario Formulario
        {
            get { return GetProperty(() => Formulario); }
            set { SetProperty(() => Formulario, value); }
        }

        public BoletoViewModel(IWService service, IImpressaoRelatorioService impressaoRelatorioService, IExecutarProcessoService executarProcessoService)
        {
            _service = service;
            _impressaoRelatorioService = impressaoRelatorioService;
            _executarProcessoService = executarProcessoService;
        }


        public void CriarFormulario()
        {
            // ObterContas() returns a delegate here, so the accounts are only fetched when the
            // form calls it.
            Formulario = new BoletoFormulario(
                PesquisarBoletosPossivelRemessa,
                PesquisarBoletosImprovavelRemessa,
                ObterContas(),
                _impressaoRelatorioService);
        }

        private void PesquisarBoletosPossivelRemessa(PesquisaDto opcoesPesquisa, Action<IEnumerable<BoletoDto>> atualizarListaAction)
        {
            // Shared by both lambdas: the work action assigns it and the completion callback reads
            // it. It stays null if the query throws.
            IEnumerable<BoletoDto> boletos = null;
            _executarProcessoService.AdicionarProcesso(() =>
            {
                boletos = _service.Canal<IBoletoModuleService, IEnumerable<BoletoDto>>(service => service.ObterBoletosPossivelRemessa(opcoesPesquisa));
            },
                retorno =>
                {
                    try
                    {
                        // The completion callback gets the work's outcome. Rethrowing an exception
                        // here sends it to the catch, which shows the message in a dialog instead
                        // of updating the list.
                        if (retorno is Exception exception) throw exception;
                        atualizarListaAction(boletos);
                    }
                    catch (Exception ex)
                    {
                        DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
                    }

                });
        }
        
        private void PesquisarBoletosImprovavelRemessa(PesquisaDto opcoesPesquisa, Action<IEnumerable<BoletoVisualizacaoDto>> atualizarListaAction)
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            // Here Canal yields a task, and the list update runs in its continuation once the
            // query completes.
            _service.Canal<IBoletoModuleService, Task<IEnumerable<BoletoVisualizacaoDto>>>(service => service.ObterBoletosImprovavelRemessa(opcoesPesquisa))
                    .ContinueWith(task =>
                    {
                        if (task.IsFaulted)
                        {
                            // A faulted query's exception is reported here through
                            // HelperException.
                            HelperException.ShowLastException(task.Exception, "", false, false);
                        }

                        atualizarListaAction(task.Result);
                    });
        }


        private Func<IEnumerable<ContaDto>> ObterContas()
        {
            // Reading Result blocks whoever calls the delegate until the account query finishes.
            return () => _service.Canal<IContaModuleService, Task<IEnumerable<ContaDto>>>(x => x.ObterContasBoleto()).Result;
        }

        public override void Dispose()
        {
            // The form is disposed and cleared before base.Dispose, so a later Dispose finds null
            // and skips it.
            Formulario?.Dispose();
            Formulario = null;

            base.Dispose();
        }
    }
}
