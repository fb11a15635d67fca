/*
 * Carries out the server calls behind the cashback tabs: credit and debit searches by period, plus
 * a cashback transfer. Each search queues a job on the process executor, and that job opens a
 * service channel and stores the returned Task in a field. The executor then calls the matching
 * Retorno method, passing either an Exception or some other object. That callback reads the stored
 * task's Result and pushes the rows to every tab of the GestaoCashbackFormulario through
 * SetarResultado. The task fields are the state shared between the queued request and its
 * callback. The transfer runs straight on a channel and reports success or failure in a dialog.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GestaoCashback.ViewModels
{
    /// <summary>
    /// Runs the service calls behind the cashback tabs, and its public methods match the delegate
    /// shapes the tabs invoke.
    /// </summary>
    public class GestaoCashbackFichaViewModel : FichaBase<ItemCreditoDebitoCashbackDto, CreditoCashbackViewModel>
    {
        #region Atributos

        private readonly IWService _service;
        private readonly IExecutarProcessoService _executarProcessoService;
        /// <summary>
        /// Set inside the channel lambda and read later in RetornoCreditosCashback, so the field
        /// carries the request's outcome to the callback.
        /// </summary>
        private Task<System.Collections.Generic.IEnumerable<ItemCreditoDebitoCashbackDto>> _creditosCashback;

        private Task<System.Collections.Generic.IEnumerable<ItemCreditoDebitoCashbackDto>> _debitosCashback;

        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        #endregion

        #region Construtores

        public GestaoCashbackFichaViewModel(IWService service, IExecutarProcessoService executarProcessoService, IImpressaoRelatorioService impressaoRelatorioService)
            : base(string.Empty)
        {
            _service = service;
            _executarProcessoService = executarProcessoService;
            _impressaoRelatorioService = impressaoRelatorioService;
        }

        #endregion

        #region Métodos

        public void ObterCreditosCashback(DateTime dataInicial, DateTime dataFinal)
        {
            // The first lambda does the remote call and the second is the callback that receives
            // its outcome.
            _executarProcessoService.AdicionarProcesso(
                () => _service.Canal<IGestaoCashbackModuleService, Task<System.Collections.Generic.IEnumerable<ItemCreditoDebitoCashbackDto>>>(service => _creditosCashback = service.PesquisarCreditosCashbackPorPeriodo(dataInicial, dataFinal)),
                RetornoCreditosCashback);
        }

        private void RetornoCreditosCashback(object obj)
        {
            try
            {
                // An Exception passed by the executor is rethrown so that the shared catch block
                // below shows it.
                if (obj as Exception != null)
                    throw (Exception) obj;

                // Returns early without touching the tabs when the check fails, for example when
                // the channel call did not assign the task.
                if (!_creditosCashback.IsNotNull())
                    return;

                foreach (var aba in Formulario.To<GestaoCashbackFormulario>().Abas)
                    aba.ViewModel.ToDo<CreditoCashbackViewModel>(x => x.SetarResultado(_creditosCashback.Result));
            }
            catch (Exception ex)
            {
                // An AggregateException from Result wraps the real error, so the inner message is
                // preferred when there is one.
                DialogoFactory.MostrarDialogoConfirma(ex.InnerException?.Message ?? ex.Message, false);
            }
        }

        public void ObterDebitosCashback(DateTime dataInicial, DateTime dataFinal)
        {
            _executarProcessoService.AdicionarProcesso(
                () => _service.Canal<IGestaoCashbackModuleService, Task<System.Collections.Generic.IEnumerable<ItemCreditoDebitoCashbackDto>>>(service => _debitosCashback = service.PesquisarDebitosCashbackPorPeriodo(dataInicial, dataFinal)),
                RetornoDebitosCashback);
        }

        /// <summary>
        /// Same pattern as the credit callback, but it uses the debit task and
        /// DebitoCashbackViewModel.
        /// </summary>
        private void RetornoDebitosCashback(object obj)
        {
            try
            {
                if (obj as Exception != null)
                    throw (Exception)obj;

                if (!_debitosCashback.IsNotNull())
                    return;

                foreach (var aba in Formulario.To<GestaoCashbackFormulario>().Abas)
                    aba.ViewModel.ToDo<DebitoCashbackViewModel>(x => x.SetarResultado(_debitosCashback.Result));
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.InnerException?.Message ?? ex.Message, false);
            }
        }
        /// <summary>
        /// The channel call runs synchronously, so the success dialog appears only when
        /// TransferirCashback returns without throwing.
        /// </summary>
        public void TransferirCashback(TransferenciaCashbackDto transferenciaCashbackDto)
        {
            try
            {
                _service.Canal<IGestaoCashbackModuleService>(service => service.TransferirCashback(transferenciaCashbackDto));
                DialogoFactory.MostrarDialogoConfirma("Transferência de cashback realizada com sucesso", false);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.InnerException?.Message ?? ex.Message, false);
            }
        }
        #endregion
    }
}
