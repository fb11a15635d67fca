/*
 * Builds the view models for boleto management: ObterViewModels creates one BoletoViewModel by
 * reflection, passes it the three services received through the constructor, and calls
 * CriarFormulario on it before returning it. The navigation parameters are not read.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.GestaoBoletos.Interfaces;
using Otus.Modulo.GestaoBoletos.ViewModels;
using Otus.Modulo.GestaoBoletos.ViewModels.BoletoDetalhesViewModel;
using Prism.Regions;

namespace Otus.Modulo.GestaoBoletos.Services
{
    public class ModoFuncionamentoService : IModoFuncionamentoService
    {
        private readonly IWService _service;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        private readonly IExecutarProcessoService _executarProcessoService;

        public ModoFuncionamentoService(IWService service, IImpressaoRelatorioService impressaoRelatorioService, IExecutarProcessoService executarProcessoService)
        {
            _service = service;
            _impressaoRelatorioService = impressaoRelatorioService;
            _executarProcessoService = executarProcessoService;
        }

        public IViewModelGestaoBoleto[] ObterViewModels(NavigationParameters parametros)
        {
            // The argument order must match a public constructor of BoletoViewModel, because
            // Activator.CreateInstance picks the constructor from the runtime argument types.
            return
                new IViewModelGestaoBoleto[]
                    { CriarProjetarViewModel(typeof(BoletoViewModel), _service, _impressaoRelatorioService, _executarProcessoService) };
                        
        }

        private IViewModelGestaoBoleto CriarProjetarViewModel(Type tipoViewModel, params object[] parametros)
        {
            var novoViewModel = CriarViewModel(tipoViewModel, parametros);
            // Form setup runs on each new instance, so callers receive a view model that is
            // already prepared.
            novoViewModel.CriarFormulario();

            return novoViewModel;
        }

        private IViewModelGestaoBoleto CriarViewModel(Type tipoViewModel, params object[] parametros)
        {
            // For a type that does not implement IViewModelGestaoBoleto, the as-cast yields null;
            // when no constructor matches, CreateInstance throws MissingMethodException.
            return Activator.CreateInstance(tipoViewModel, parametros) as IViewModelGestaoBoleto;
        }
    }
}
