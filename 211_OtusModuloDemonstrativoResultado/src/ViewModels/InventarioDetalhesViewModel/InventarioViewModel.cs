/*
 * Coordinates the inventory screen. CriarFormulario builds an InventarioFormulario whose search
 * callback is Executar. Executar queues a service call that stores the response in _resultado, and
 * Retorno then receives either an exception or the outcome. A failure or an empty result ends in a
 * dialog; otherwise the items are pushed into each InventarioAnualDetalheViewModel tab.
 * CriarFormulario must run before any search completes, because Retorno reads Formulario.
 */
using System;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados;
using MelriRa.Application.Main.Dto.Cadastros.Funcionarios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.DemonstrativoResultado.Interfaces;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.InventarioDetalhesViewModel
{
    public class InventarioViewModel : ViewModelValidationBase, IViewModelDemonstrativoResultado
    {
        private readonly IWService _service;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        private readonly IExecutarProcessoService _executarProcessoService;
        private InventarioAnualDto _resultado;

        /// <summary>
        /// Becomes true once a reply arrives without an exception, even an empty one, and is never
        /// set back to false in this class.
        /// </summary>
        public bool RetornouInventario;

        public InventarioViewModel(IWService service, IImpressaoRelatorioService impressaoRelatorioService, IExecutarProcessoService executarProcessoService)
        {
            _service = service;
            _impressaoRelatorioService = impressaoRelatorioService;
            _executarProcessoService = executarProcessoService;
            RetornouInventario = false;
        }

        public Formulario Formulario { get { return GetProperty(() => Formulario); } set { SetProperty(() => Formulario, value); } }

        public void CriarFormulario()
        {
            Formulario = new InventarioFormulario(Executar, _impressaoRelatorioService);
        }

        private void Executar(GeradorArquivoInventarioDto geradorArquivoInventarioDto)
        { 
            // The queued work blocks on the task's Result, so a service failure surfaces as an
            // AggregateException that Retorno receives.
            _executarProcessoService.AdicionarProcesso(() => _service.Canal<IDemonstrativoResultadoModuleService, InventarioAnualDto>(
                    service => _resultado = service.ObterInventarioMensal(geradorArquivoInventarioDto).Result), Retorno);
        }

        private void Retorno(object obj)
        {
            try
            {
                // The process service passes an Exception as the argument when the queued work
                // failed; rethrowing it sends it to the catch below.
                var ex = obj as Exception;
                if (ex != null)
                {
                    throw ex;
                }
                RetornouInventario = true;
                // An empty item list only shows a message; the tabs keep whatever they showed
                // before.
                if (_resultado.Itens.Any() == false)
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhum produto foi encontrado.");
                    return;
                }
                // Only tabs whose view model is an InventarioAnualDetalheViewModel receive the
                // items; any other tab is skipped.
                foreach (var aba in Formulario.To<InventarioFormulario>().Abas)
                {
                    aba.ViewModel.ToDo<InventarioAnualDetalheViewModel>(x =>
                    {
                        x.SetarResultado(_resultado.Itens);
                    });
                }
            }
            catch (Exception e)
            {
                // Prefers the inner exception's message, which for a failure wrapped by Result is
                // the underlying service error.
                DialogoFactory.MostrarDialogoConfirma(e.InnerException?.Message ?? e.Message);
            }
        }

        /// <summary>
        /// Clears Formulario before the base cleanup so the form and its tabs are released with
        /// this view model.
        /// </summary>
        public override void Dispose()
        {
            Formulario?.Dispose();
            Formulario = null;
            base.Dispose();
        }
    }
}
