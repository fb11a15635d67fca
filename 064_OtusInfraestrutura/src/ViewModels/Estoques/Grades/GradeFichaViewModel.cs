/*
 * Runs when the grade form returns its parameter, and syncs new rows and columns with the grade
 * module service before handing back the result. It looks at the first tab's view model. If that
 * is an entry or stock-adjustment principal view model, its transient rows and columns go to
 * AdicionarLinhasColunasAsync. The returned rows and columns are written back into that view model
 * and published as AtualizarLinhasColunasEvent. Last, the form is turned into an EstoqueGradeDto
 * and given to the selection callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Events;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades
{
    public class GradeFichaViewModel : FichaBaseCallBack<EstoqueGradeDto, GradePrincipalViewModelBase>
    {
        /// <summary>
        /// Set only by the two-argument constructor. The parameterless constructor leaves both
        /// dependencies null.
        /// </summary>
        private readonly IWService _service;
        private readonly IEventPublisher _eventPublisher;

        public GradeFichaViewModel()
        {

        }

        public GradeFichaViewModel(IWService service, IEventPublisher eventPublisher)
        {
            _service = service;
            _eventPublisher = eventPublisher;
        }

        protected override void ProcessarParametroRetornadoCustom()
        {
            // The cast to GradeFormulario requires Formulario to be one. The "as" cast gives null
            // when there is no tab or the tab holds a different view model type.
            var viewModel = ((GradeFormulario)Formulario).Abas.FirstOrDefault()?.ViewModel as GradePrincipalEntradaViewModel;
            viewModel.ToDo<GradePrincipalEntradaViewModel>(entradaViewModel =>
            {
                if (entradaViewModel != null)
                {
                    entradaViewModel.ObterLinhasColunas().Processar(dtos =>
                    {
                        try
                        {
                            // Waits for the async call through Result, so the thread blocks until
                            // the service answers. If it throws, the catch below leaves the view
                            // model unchanged and publishes no event.
                            var linhasColnas = _service.Canal<IGradeModuleService, Task<IEnumerable<LinhaColunaDto>>>(service => service.AdicionarLinhasColunasAsync(dtos)).Result;
                            viewModel.AtualizarLinhasColunas(linhasColnas);

                            _eventPublisher.Publish(new AtualizarLinhasColunasEvent(linhasColnas));
                        }
                        catch (Exception)
                        {
                        }
                    });
                }
            });

            // Same sync as above, for a stock-adjustment tab. At most one of the two "as" casts
            // can match a given tab.
            var viewModelAj = ((GradeFormulario)Formulario).Abas.FirstOrDefault()?.ViewModel as GradePrincipalAjusteEstoqueViewModel;
            viewModelAj.ToDo<GradePrincipalAjusteEstoqueViewModel>(entradaViewModel =>
            {
                if (entradaViewModel != null)
                {
                    entradaViewModel.ObterLinhasColunas().Processar(dtos =>
                    {
                        try
                        {
                            var linhasColnas = _service.Canal<IGradeModuleService, Task<IEnumerable<LinhaColunaDto>>>(service => service.AdicionarLinhasColunasAsync(dtos)).Result;
                            entradaViewModel.AtualizarLinhasColunas(linhasColnas);

                            _eventPublisher.Publish(new AtualizarLinhasColunasEvent(linhasColnas));
                        }
                        catch (Exception)
                        {
                        }
                    });
                }
            });

            // Runs whether or not either sync branch applied, so the callback always receives the
            // form's current dto.
            var dto = ((IFormularioEntity)Formulario).ToDto<EstoqueGradeDto>();
            SelecaoNavigateParameterCallBack?.CallBack(dto);
        }

    }
}
