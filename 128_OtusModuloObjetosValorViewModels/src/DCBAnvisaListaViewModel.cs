/*
 * Lists DCB ANVISA entries and lets the opening screen react to a selection. OnParametroInformado
 * stores an optional callback taken from the navigation parameters. When a returned parameter is
 * processed, the base handling runs first and then the callback gets the selected DTO and the
 * injected IWService. The order matters: a return processed before the parameters arrive finds no
 * callback.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.DsCBAnvisa;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class DCBAnvisaListaViewModel : ListaValueObject<DCBAnvisaDto, DCBAnvisaViewModel, DCBAnvisaValueObjectService>
    {
        private readonly IWService _service;
        /// <summary>
        /// Null until navigation supplies one. The as cast also leaves it null when the entry holds
        /// another type.
        /// </summary>
        private ISelecaoNavigateParameterCallBack _selecaoNavigateParameterCallBackWithService;

        public DCBAnvisaListaViewModel(IWService service, IValueObjectTodos<DCBAnvisaValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
            _service = service;
        }

        protected override void ProcessarParametroRetornadoCustom(DCBAnvisaDto dto)
        {
            base.ProcessarParametroRetornadoCustom(dto);
            // Sends the DTO currently selected in Itens, not the dto argument, and the
            // null-conditional call skips this when no callback was set.
            _selecaoNavigateParameterCallBackWithService?.Executar(Itens.ObterDtoItemSelecionado(), _service);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            _selecaoNavigateParameterCallBackWithService = navigationParameters["ISelecaoNavigateParameterCallBack"] as ISelecaoNavigateParameterCallBack;
        }
    }
}
