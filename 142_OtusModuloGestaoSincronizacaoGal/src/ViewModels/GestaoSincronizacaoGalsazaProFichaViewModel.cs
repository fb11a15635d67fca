/*
 * Runs the remote synchronization operations for the record view: searching sales by date range,
 * requeuing selected sales, and generating retroactive movements. Each public method queues work
 * on IExecutarProcessoService, which opens a service channel and stores the returned Task in a
 * field. A completion callback then reads that field. For a search, the callback pushes the result
 * into the tab view models. For a generation, it shows a count message. Exceptions either passed
 * to a callback or thrown while reading Task.Result are shown in a dialog, preferring the inner
 * exception's message.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.GestaoSincronizacaoGalsazaPro.ViewModels
{
    public class GestaoSincronizacaoGalsazaProFichaViewModel : FichaBase<VendaSincronizacaoGalsazaProDto, SincronizacaoViewModel>
    {
        private readonly IWService _service;
        private readonly IExecutarProcessoService _executarProcessoService;
        /// <summary>
        /// Written inside the queued process and read by RetornoObjetos, so it holds the most
        /// recent search task.
        /// </summary>
        private Task<IEnumerable<VendaSincronizacaoGalsazaProDto>> _objetos;
        /// <summary>
        /// Written by the GerarRetroativas process and read by RetornoGerarRetroativas.
        /// </summary>
        private Task<int> _retroativas;

        public GestaoSincronizacaoGalsazaProFichaViewModel(IWService service, IExecutarProcessoService executarProcessoService) : base(string.Empty)
        {
            _service = service;
            _executarProcessoService = executarProcessoService;
        }

        /// <summary>
        /// Both dates go unchanged to PesquisarPorData; this class does not validate the range.
        /// </summary>
        public void ObterObjetos(DateTime dataInicial, DateTime dataFinal)
        {
            _executarProcessoService.AdicionarProcesso(() =>
            {
                _service.Canal<IGestaoSincronizacaoGalsazaProModuleService, Task<IEnumerable<VendaSincronizacaoGalsazaProDto>>>(service =>
                {
                    return _objetos = service.PesquisarPorData(dataInicial, dataFinal);
                });
            }, RetornoObjetos);
        }

        /// <summary>
        /// The completion argument arrives as an Exception when the process failed; it is rethrown
        /// so that one catch block shows every failure.
        /// </summary>
        private void RetornoObjetos(object obj)
        {
            try
            {
                var exception = obj as Exception;
                if (exception != null)
                    throw exception;

                if (!_objetos.IsNotNull())
                    return;

                // Task.Result waits for the query, and a failed task surfaces as an
                // AggregateException, which is why the catch block prefers the inner message.
                var view = Formulario.To<GestaoSincronizacaoGalsazaProFormulario>();
                foreach (var item in view.Abas)
                {
                    item.ViewModel.ToDo<SincronizacaoViewModel>(x =>
                    {
                        x.SetarResultado( _objetos.Result);
                    });
                }
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.InnerException?.Message ?? ex.Message, false, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Once the process completes, a fixed notice says the records will be resent soon.
        /// </summary>
        public void Reenfileirar(IEnumerable<VendaSincronizacaoGalsazaProDto> objetos)
        {
            _executarProcessoService.AdicionarProcesso(() =>
            {
                _service.Canal<IGestaoSincronizacaoGalsazaProModuleService>(service =>
                {
                    service.Reenfileirar(objetos);
                });
            }, result =>
            {
                DialogoFactory.MostrarDialogoConfirma("Os registros serão reenviados em breve!",
                    false,
                    HorizontalAlignment.Center);
            });
        }

        /// <summary>
        /// The range is checked by the caller, MovimentacoesRetroativasViewModel.Gerar, not here.
        /// </summary>
        public void GerarRetroativas(DateTime dataInicial, DateTime dataFinal)
        {
            _executarProcessoService.AdicionarProcesso(() =>
            {
                _service.Canal<IGestaoSincronizacaoGalsazaProModuleService, Task<int>>(service =>
                {
                    return _retroativas = service.GerarRetroativas(dataInicial, dataFinal);
                });
            }, RetornoGerarRetroativas);
        }

        private void RetornoGerarRetroativas(object obj)
        {
            try
            {
                var exception = obj as Exception;
                if (exception != null)
                    throw exception;

                if (!_retroativas.IsNotNull())
                    return;

                var quantidade = _retroativas.Result;
                // For example, a result of 3 gives "3 movimentação(ões) adicionada(s)…", while 0
                // or any lower value gives the "nothing new found" message.
                var mensagem = quantidade > 0
                    ? $"{quantidade} movimentação(ões) adicionada(s) e serão enviadas em breve!"
                    : "Nenhuma movimentação nova encontrada no período informado.";

                DialogoFactory.MostrarDialogoConfirma(mensagem, false, HorizontalAlignment.Center);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.InnerException?.Message ?? ex.Message, false, HorizontalAlignment.Center);
            }
        }

        public ICommand ForcarSincronismoCommand
        {
            get => GetProperty(() => ForcarSincronismoCommand);
            set => SetProperty(() => ForcarSincronismoCommand, value);
        }
    }
}
