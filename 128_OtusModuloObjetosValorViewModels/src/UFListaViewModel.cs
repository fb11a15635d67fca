/*
 * Adds a selection callback to the generic UF list. OnParametroInformado keeps an
 * ISelecaoNavigateParameterCallBack taken from the Prism navigation parameters, and
 * ProcessarParametroRetornadoCustom, after the base handling, runs it with the selected UFDto and
 * the injected IWService.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class UFListaViewModel : ListaValueObject<UFDto, UFViewModel, UFValueObjectService>
    {
        /// <summary>
        /// Replaced on each parameter delivery, and null until one carries a callback.
        /// </summary>
        private ISelecaoNavigateParameterCallBack _selecaoNavigateParameterCallBackWithService;
        private readonly IWService _service;

        public UFListaViewModel(IWService service, IValueObjectTodos<UFValueObjectService> valueObjectTodos)
            : base(valueObjectTodos) { _service = service; }

        protected override void ProcessarParametroRetornadoCustom(UFDto dto)
        {
            base.ProcessarParametroRetornadoCustom(dto);
            // Uses the selected item's DTO from Itens, not the dto argument, and the ?. skips the
            // call when no callback is held.
            _selecaoNavigateParameterCallBackWithService?.Executar<UFDto>(Itens.ObterDtoItemSelecionado(), _service);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            _selecaoNavigateParameterCallBackWithService = navigationParameters["ISelecaoNavigateParameterCallBack"] as ISelecaoNavigateParameterCallBack;
        }
    }
}
