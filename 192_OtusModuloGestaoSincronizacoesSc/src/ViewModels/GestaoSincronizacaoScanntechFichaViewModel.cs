/*
 * Ficha view model that sends the Scanntech synchronization service calls through a process queue
 * and passes their results to the form's tabs. ObterObjetos queues a call that searches by
 * inclusion date and stores the returned task in a field. When the queue invokes RetornoObjetos,
 * that method reads the task's result into every tab whose view model is a SincronizacaoViewModel.
 * SetarNaoSincronizado and SetarSincronizado queue their own service calls in the same way and
 * show a fixed confirmation message when they finish.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GestaoSincronizacoesScanntech.ViewModels
{
	public class GestaoSincronizacaoScanntechFichaViewModel : FichaBase<ObjetoSincronizacaoScanntechDto, SincronizacaoViewModel>
	{
		#region Atributos

		private readonly IWService _service;
		private readonly IExecutarProcessoService _executarProcessoService;

		#endregion Atributos

		#region Construtores

		public GestaoSincronizacaoScanntechFichaViewModel(IWService service, IExecutarProcessoService executarProcessoService)
			: base(string.Empty)
		{
			_service = service;
            _executarProcessoService = executarProcessoService;
        }

		#endregion Construtores

		#region Métodos
		/// <summary>
		/// Holds the task from the latest search. The queued process writes it and RetornoObjetos
		/// reads it, so it is only meaningful after that process has run.
		/// </summary>
		private System.Threading.Tasks.Task<IEnumerable<ObjetoSincronizacaoScanntechDto>> _objetos;

        public void ObterObjetos(DateTime dataInicial, DateTime dataFinal)
		{
            _executarProcessoService.AdicionarProcesso(
				() =>
					{
						_service.Canal<IGestaoSincronizacaoScanntechModuleService, System.Threading.Tasks.Task<IEnumerable<ObjetoSincronizacaoScanntechDto>>>(service => _objetos = service.PesquisarPorDataInclusao(dataInicial, dataFinal));
					},
                RetornoObjetos);
		}

		/// <summary>
		/// Queue completion callback. An Exception argument marks a failed process; rethrowing it
		/// routes it to the single catch below, which shows the error to the user.
		/// </summary>
		private void RetornoObjetos(object obj)
		{
			try
			{
				if (obj is Exception)
				{
					throw (Exception)obj;
				}

				// Stays null until a search has assigned the task, so the tabs are left untouched.
				if (HelperObject.IsNotNull(_objetos))
				{
					foreach (var abas in HelperObject.To<GestaoSincronizacaoScanntechFormulario>(Formulario).Abas)
					{
						HelperObject.ToDo<SincronizacaoViewModel>(abas.ViewModel, x =>
						{
							// Result blocks until the task completes. A faulted task throws an
							// AggregateException, and the catch then prefers its InnerException
							// message over the generic outer one.
							x.SetarResultado(_objetos.Result);
						});
					}
				}
			}
			catch (Exception exception)
			{
                // Shows the innermost available message, falling back to the exception's own
                // message when there is no inner exception.
                DialogoFactory.MostrarDialogoConfirma(exception.InnerException?.Message ?? exception.Message, false, HorizontalAlignment.Center);
            }
		}

		/// <summary>
		/// Marks the given objects as not synchronized through the service, which makes them
		/// eligible to be sent again.
		/// </summary>
		public void SetarNaoSincronizado(IEnumerable<ObjetoSincronizacaoScanntechDto> objetos)
		{
            _executarProcessoService.AdicionarProcesso(
                () =>
                {
                    _service.Canal<IGestaoSincronizacaoScanntechModuleService>(service => service.SetarNaoSincronizado(objetos));
                },
                result => { DialogoFactory.MostrarDialogoConfirma("Os registros serão sincronizados novamente em breve!", false, HorizontalAlignment.Center); });
        }

        /// <summary>
        /// Takes no arguments because the service call applies to every record, not only to a
        /// selection.
        /// </summary>
        public void SetarSincronizado()
        {
            _executarProcessoService.AdicionarProcesso(
                () =>
                {
                    _service.Canal<IGestaoSincronizacaoScanntechModuleService>(service => service.SetarSincronizado());
                },
                result => { DialogoFactory.MostrarDialogoConfirma("A situação de todos os registros foi alterada para sincronizado!", false, HorizontalAlignment.Center); });
        }

        #endregion Métodos

        #region Propriedades

        public ICommand ForcarSincronismoCommand
        {
            get { return GetProperty(() => ForcarSincronismoCommand); }
            set { SetProperty(() => ForcarSincronismoCommand, value); }
        }

        public ICommand SetarSincronizadoCommand
        {
            get { return GetProperty(() => SetarSincronizadoCommand); }
            set { SetProperty(() => SetarSincronizadoCommand, value); }
        }

        #endregion Propriedades
    }
}
