/*
 * Builds the five result-statement view models through reflection and has each one create its form
 * before handing them back. The first three view models are constructed with the data service, the
 * report-printing service and the process-execution service. The last two get only the printing
 * service. Each call to ObterViewModels creates fresh instances.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.DemonstrativoResultado.Interfaces;
using Prism.Regions;
using Otus.Modulo.DemonstrativoResultado.ViewModels.FinanceiroDetalhesViewModel;
using Otus.Modulo.DemonstrativoResultado.ViewModels.InventarioDetalhesViewModel;
using Otus.Modulo.DemonstrativoResultado.ViewModels.CustoLucroDetalhesViewModel;
using Otus.Modulo.DemonstrativoResultado.ViewModels.AnaliseFinanceira;
using Otus.Modulo.DemonstrativoResultado.ViewModels.AnaliseGeral;

namespace Otus.Modulo.DemonstrativoResultado.Services
{
    public class ModoFuncionamentoService : IModoFuncionamentoService
    {
        private readonly IWService _service;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        private readonly IExecutarProcessoService _executarProcessoService;

        public ModoFuncionamentoService(IWService service, IImpressaoRelatorioService impressaoRelatorioService
                                      , IExecutarProcessoService executarProcessoService)
        {
            _service = service;
            _impressaoRelatorioService = impressaoRelatorioService;
            _executarProcessoService = executarProcessoService;
        }

        /// <summary>
        /// The array order is fixed: financial, inventory, cost/profit, financial analysis, general
        /// analysis. The incoming navigation parameters are not passed on to any view model.
        /// </summary>
        public IViewModelDemonstrativoResultado[] ObterViewModels(NavigationParameters parametros) => new IViewModelDemonstrativoResultado[]
        {
            CriarProjetarViewModel(typeof(FinanceiroViewModel), _service, _impressaoRelatorioService, _executarProcessoService),
            CriarProjetarViewModel(typeof(InventarioViewModel), _service, _impressaoRelatorioService, _executarProcessoService),
            CriarProjetarViewModel(typeof(CustoLucroMercadoriaViewModel), _service, _impressaoRelatorioService, _executarProcessoService),
            CriarProjetarViewModel(typeof(AnaliseFinanceiraViewModel), _impressaoRelatorioService),
            CriarProjetarViewModel(typeof(AnaliseGeralViewModel), _impressaoRelatorioService)
        };

        private IViewModelDemonstrativoResultado CriarProjetarViewModel(Type tipoViewModel, params object[] parametros)
        {
            // Activator picks the public constructor whose parameters match the runtime types of
            // the supplied arguments in order. It throws MissingMethodException if no such
            // constructor exists.
            var viewModel = CriarViewModel(tipoViewModel, parametros);
            // CriarFormulario runs on every instance before it is returned, so callers always
            // receive view models with their form already prepared.
            viewModel.CriarFormulario();
            return viewModel;
        }

        private IViewModelDemonstrativoResultado CriarViewModel(Type tipoViewModel, params object[] parametros)
        {
            // If the created object does not implement IViewModelDemonstrativoResultado, the cast
            // yields null and the following CriarFormulario call throws.
            return Activator.CreateInstance(tipoViewModel, parametros) as IViewModelDemonstrativoResultado;
        }
    }
}
