/*
 * Decides which view models a navigation produces from the object stored under the "Dto" key of
 * the navigation parameters. A MovimentacaoGestaoEmpresarialDto yields a single
 * MovimentacoesViewModel built around that DTO. Anything else yields six view models built with
 * the injected services, each with its form already created. Instances come from
 * Activator.CreateInstance, so each argument list must fit a public constructor of its target
 * type.
 */
using System;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.GestaoEmpresarial.Interfaces;
using Otus.Modulo.GestaoEmpresarial.ViewModels;
using Otus.Modulo.GestaoEmpresarial.ViewModels.ConhecimentosTransporteEletronicoDetalhesViewModel;
using Otus.Modulo.GestaoEmpresarial.ViewModels.FinanceiroDetalhesViewModel;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel;
using Otus.Modulo.GestaoEmpresarial.ViewModels.MovimentacoesDetalhesViewModel;
using Otus.Modulo.GestaoEmpresarial.ViewModels.PessoasDetalhesViewModel;
using Otus.Modulo.GestaoEmpresarial.ViewModels.ProdutosServicosDetalhesViewModel;
using Prism.Regions;

namespace Otus.Modulo.GestaoEmpresarial.Services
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

        public IViewModelGestaoEmpresarial[] ObterViewModels(NavigationParameters parametros)
        {
            var dto = parametros["Dto"];

            // Uses CriarViewModel rather than CriarProjetarViewModel, so CriarFormulario is not
            // called here; the DTO and the report service go to the constructor instead.
            if (dto.Is<MovimentacaoGestaoEmpresarialDto>())
                return new[]
                {
                    CriarViewModel(typeof (MovimentacoesViewModel), dto as MovimentacaoGestaoEmpresarialDto, _impressaoRelatorioService), 
                };

            // Array order is creation order; GraficosViewModel is the only one built without
            // IImpressaoRelatorioService.
            return new[]
            {
                CriarProjetarViewModel(typeof (GraficosViewModel), _service, _executarProcessoService), 
                CriarProjetarViewModel(typeof (MovimentacoesViewModel), _service, _impressaoRelatorioService, _executarProcessoService), 
                CriarProjetarViewModel(typeof (FinanceiroViewModel), _service, _impressaoRelatorioService, _executarProcessoService), 
                CriarProjetarViewModel(typeof (ProdutosServicosViewModel), _service, _impressaoRelatorioService, _executarProcessoService), 
                CriarProjetarViewModel(typeof (PessoasViewModel), _service, _impressaoRelatorioService, _executarProcessoService), 
                CriarProjetarViewModel(typeof (ConhecimentosTransporteEletronicoViewModel), _service, _impressaoRelatorioService, _executarProcessoService)
            };
        }

        /// <summary>
        /// Constructs and then calls CriarFormulario, so the returned view model already has its
        /// Formulario set.
        /// </summary>
        private IViewModelGestaoEmpresarial CriarProjetarViewModel(Type tipoViewModel, params object[] parametros)
        {
            IViewModelGestaoEmpresarial vm = CriarViewModel(tipoViewModel, parametros);
            vm.CriarFormulario();
            return vm;
        }

        private IViewModelGestaoEmpresarial CriarViewModel(Type tipoViewModel, params object[] parametros)
        {
            // Activator picks the constructor whose parameters fit the runtime types of the
            // arguments and throws MissingMethodException when none does; the as cast gives null
            // if the created type does not implement IViewModelGestaoEmpresarial.
            return Activator.CreateInstance(tipoViewModel, parametros) as IViewModelGestaoEmpresarial;
        }
    }
}
