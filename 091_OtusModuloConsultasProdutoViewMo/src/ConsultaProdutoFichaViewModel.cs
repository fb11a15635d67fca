/*
 * View model for the product lookup form. The first time navigation parameters arrive, it fetches
 * the product consultations from the remote service, wraps them in a ConsultaProdutoFormulario and
 * binds that form's operations to commands. The commands stay unset until the load finishes, so
 * buttons bound to them have nothing to run before then. Printing goes to the form together with
 * the injected report printing service.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.ViewModel;

using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using Prism.Regions;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Otus.Modulo.ConsultasProduto.ViewModels
{
    public class ConsultaProdutoFichaViewModel : FichaBase<ConsultaProduto, SelecaoProdutoViewModel>
    {
        private readonly IWService _service;
        private readonly IParametrizaSoftClientService _parametrizaSoftClientService;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        public ConsultaProdutoFichaViewModel(IWService service, IParametrizaSoftClientService parametrizaSoftClientService, IImpressaoRelatorioService impressaoRelatorioService) : base(string.Empty)
        {
            _service = service;
            _parametrizaSoftClientService = parametrizaSoftClientService;
            _impressaoRelatorioService = impressaoRelatorioService;
        }

        /// <summary>
        /// Runs only while Formulario is still null, so navigating to the same form again does not
        /// fetch the list again.
        /// </summary>
        protected override async void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            if (!Formulario.IsNull())
                return;

            ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Obtendo produtos..."));

            // The call goes through _service.Canal to
            // IProdutoServicoModuleService.ObterConsultasProduto. In the continuation, task.Result
            // rethrows, wrapped in an AggregateException, if the remote call faulted.
            await _service.Canal<IProdutoServicoModuleService, Task<IEnumerable<ConsultaProdutoDto>>>(service => service.ObterConsultasProduto())
                .ContinueWith(async task =>
                {
                    var produtos = task.Result;

                    // Formulario is assigned before the commands are created, so the guard above
                    // sees a loaded form as soon as this runs. Each command then calls a method of
                    // this same form instance.
                    var formulario = new ConsultaProdutoFormulario(produtos);
                    Formulario = formulario;

                    ConsultarProdutosCommand = new DelegateCommand<object>(formulario.Consultar);
                    ConsultarProdutosPendentesCommand = new DelegateCommand<object>(formulario.ConsultarPendentes);
                    ProcessarProdutosCommand = new DelegateCommand<object>(formulario.Processar);
                    ImprimirCommand = new DelegateCommand<object>(o => formulario.Imprimir(o, _impressaoRelatorioService));
                });
        }

        public ICommand AvancarCommand
        {
            get { return GetProperty(() => AvancarCommand); }
            set { SetProperty(() => AvancarCommand, value); }
        }

        public ICommand ConsultarProdutosPendentesCommand
        {
            get { return GetProperty(() => ConsultarProdutosPendentesCommand); }
            set { SetProperty(() => ConsultarProdutosPendentesCommand, value); }
        }

        public ICommand ConsultarProdutosCommand
        {
            get { return GetProperty(() => ConsultarProdutosCommand); }
            set { SetProperty(() => ConsultarProdutosCommand, value); }
        }

        public ICommand ProcessarProdutosCommand
        {
            get { return GetProperty(() => ProcessarProdutosCommand); }
            set { SetProperty(() => ProcessarProdutosCommand, value); }
        }

        public ICommand ImprimirCommand
        {
            get { return GetProperty(() => ImprimirCommand); }
            set { SetProperty(() => ImprimirCommand, value); }
        }
    }
}
