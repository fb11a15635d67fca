using System;
using System.Collections.Generic;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoCodigoIdentificadorOperacaoTransporte;
using Prism.Commands;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.GestaoCodigosIdentificadoresOperacoesTransporte.ViewModels
{
    public class GestaoCodigoIdentificadorOperacaoTransporteFichaViewModel : FichaBase<CodigoIdentificadorOperacaoTransporteDto, CodigoIdentificadorOperacaoTransporteViewModel>
    {
        private readonly IWService _service;
        private readonly IExecutarProcessoService _executarProcessoService;
        /// <summary>
        /// Holds the task from the most recent search. It is written inside the queued process and
        /// read in RetornoObjetos, so the callback depends on the process having run first. Each
        /// new search replaces it.
        /// </summary>
        private System.Threading.Tasks.Task<IEnumerable<CodigoIdentificadorOperacaoTransporteDto>> _objetos;

        public GestaoCodigoIdentificadorOperacaoTransporteFichaViewModel(IWService service, IExecutarProcessoService executarProcessoService)
            : base(string.Empty)
        {
            _service = service;
            _executarProcessoService = executarProcessoService;
        }

        /// <summary>
        /// Returns nothing itself. The service task is captured into _objetos, and RetornoObjetos
        /// is handed to the executor as the completion callback. The two dates reach
        /// PesquisarPorDataInclusao unchanged, for example the first and last day of the month set
        /// by default on the search tab.
        /// </summary>
        public void ObterObjetos(DateTime dataInicial, DateTime dataFinal)
        {
            _executarProcessoService.AdicionarProcesso(() =>
            {
                _service.Canal<IGestaoCodigoIdentificadorOperacaoTransporteModuleService, System.Threading.Tasks.Task<IEnumerable<CodigoIdentificadorOperacaoTransporteDto>>>(service =>
                    _objetos = service.PesquisarPorDataInclusao(dataInicial, dataFinal));
            }, RetornoObjetos);
        }

        /// <summary>
        /// The executor passes an object that is treated as a failure only when it is an Exception.
        /// </summary>
        private void RetornoObjetos(object obj)
        {
            try
            {
                var e = obj as Exception;
                // Rethrowing sends the executor's exception to the catch below, so it is shown the
                // same way as any other failure.
                if (e != null) throw e;
                // If no search task was stored, the method returns without touching any tab.
                if (!_objetos.IsNotNull()) return;

                // Reading _objetos.Result waits for the task to finish. If the task faulted,
                // Result throws an AggregateException, which the catch below handles.
                foreach (var aba in Formulario.To<GestaoCodigoIdentificadorOperacaoTransporteFormulario>().Abas)
                    aba.ViewModel.ToDo<CodigoIdentificadorOperacaoTransporteViewModel>(x => x.SetarResultado(_objetos.Result));
            }
            catch (Exception e)
            {
                // Prefers the inner exception's message. For an AggregateException thrown by
                // Result, this shows the underlying service error instead of the wrapper's generic
                // text.
                DialogoFactory.MostrarDialogoConfirma(e.InnerException?.Message ?? e.Message, false);
            }
        }

        /// <summary>
        /// Does not wait for the service. The continuation decides what to show once the
        /// cancellation task completes, and on success with an empty message nothing is shown.
        /// </summary>
        public void Cancelar(CodigoIdentificadorOperacaoTransporteDto objeto, string motivo)
        {
            _service.Canal<IGestaoCodigoIdentificadorOperacaoTransporteModuleService, System.Threading.Tasks.Task<MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Result<PefCancelamentoResponseDto>>>(service =>
                                                                                                                                                                   service
                                                                                                                                                                       .Cancelar(objeto.Id, motivo)).
                ContinueWith(task =>
                    {
                        // A failed Result shows only its ErrorMessage and stops. On success, a
                        // message such as "A,B" is shown on two lines, "A" and "B", because each
                        // comma becomes a line break.
                        if (task.Result.IsFailure)
                        {
                            DialogoFactory.MostrarDialogoConfirma(task.Result.ErrorMessage, false);
                            return;
                        }
                        if (!task.Result.Value.Mensagem.IsNullOrEmpty()) DialogoFactory.MostrarDialogoConfirma(task.Result.Value.Mensagem.Replace(",", "\n"), false);
                    });
        }

        /// <summary>
        /// Same flow as Cancelar, but sends the closing request DTO built on the closing tab
        /// together with the record's Id.
        /// </summary>
        public void Encerrar(CodigoIdentificadorOperacaoTransporteDto objeto, PefEncerramentoRequestDto dto)
        {
            _service.Canal<IGestaoCodigoIdentificadorOperacaoTransporteModuleService, System.Threading.Tasks.Task<MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Result<PefEncerramentoResponseDto>>>(service =>
                                                                                                                                                                                              service.Encerrar(objeto.Id, dto)).ContinueWith(task =>
                                                                                                                                                                                                  {
                                                                                                                                                                                                      if (task.Result.IsFailure)
                                                                                                                                                                                                      {
                                                                                                                                                                                                          DialogoFactory.MostrarDialogoConfirma(task.Result.ErrorMessage, false);
                                                                                                                                                                                                          return;
                                                                                                                                                                                                      }
                                                                                                                                                                                                      if (!task.Result.Value.Mensagem.IsNullOrEmpty()) DialogoFactory.MostrarDialogoConfirma(task.Result.Value.Mensagem.Replace(",", "\n"), false);
                                                                                                                                                                                                  });
        }

        /// <summary>
        /// Cancel, close and open-closing commands are kept in the base class's property storage
        /// rather than in fields, so whoever assigns them goes through SetProperty.
        /// </summary>
        public ICommand CancelarCommand
        {
            get { return GetProperty(() => CancelarCommand); }
            set { SetProperty(() => CancelarCommand, value); }
        }

        public ICommand EncerrarCommand
        {
            get { return GetProperty(() => EncerrarCommand); }
            set { SetProperty(() => EncerrarCommand, value); }
        }

        public ICommand AcessarEncerramentoCommand
        {
            get { return GetProperty(() => AcessarEncerramentoCommand); }
            set { SetProperty(() => AcessarEncerramentoCommand, value); }
        }
    }
}
