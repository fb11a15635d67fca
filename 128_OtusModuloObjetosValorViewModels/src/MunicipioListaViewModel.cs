/*
 * Lists municipalities and, when navigated to with a selection callback, passes the chosen item
 * on. OnParametroInformado captures the callback from the navigation parameters.
 * ProcessarParametroRetornadoCustom runs the base handling and then calls the callback with the
 * selected DTO and the injected IWService. A return processed before the parameters arrive finds
 * no callback and does nothing extra.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class MunicipioListaViewModel : ListaValueObject<MunicipioDto, MunicipioViewModel, MunicipioValueObjectService>
    {
        private readonly IWService _service;
        private ISelecaoNavigateParameterCallBack _selecaoNavigateParameterCallBackWithService;

        public MunicipioListaViewModel(IWService service, IValueObjectTodos<MunicipioValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
            _service = service;
        }

        protected override void ProcessarParametroRetornadoCustom(MunicipioDto dto)
        {
            base.ProcessarParametroRetornadoCustom(dto);
            // Uses the current selection in Itens rather than the dto argument.
            _selecaoNavigateParameterCallBackWithService?.Executar(Itens.ObterDtoItemSelecionado(), _service);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // Replaced on every navigation, and an entry of another type leaves the field null.
            _selecaoNavigateParameterCallBackWithService = navigationParameters["ISelecaoNavigateParameterCallBack"] as ISelecaoNavigateParameterCallBack;
        }
    }
}
