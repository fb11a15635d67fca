/*
 * Shows a quote's items for approval in a navigated view. The quote DTO and a callback come in as
 * navigation parameters. Each item is wrapped in its own view model. Saving is allowed only when
 * every wrapper is valid; it then writes the items back to the DTO, hands the DTO to the callback,
 * and closes the view.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Prism.Regions;
using System.Linq;
using System.Windows.Input;

namespace Otus.Modulo.OrcamentosIndustria.ViewModels {

    public class RelacaoProdutoProduzidoAprovadoViewModel : NavigationBase {

        #region Atributos

        private SelecaoNavigateParameterCallBack<OrcamentoIndustriaDto> _selecaoNavigateParameterCallBack;

        #endregion Atributos

        #region Construtor

        public RelacaoProdutoProduzidoAprovadoViewModel() : base("Relação itens aprovados") {
            ParametroInformado += OnParametroInformado;
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
            ItensRelacao = new Lista<ItemRelacaoProdutoProduzidoAprovadoViewModel>();
        }

        #endregion Construtor

        /// <summary>
        /// Only the first parameter set carrying a quote is used. Later arrivals return early once
        /// Dto is set. The callback is looked up under its type's Name as key.
        /// </summary>
        private void OnParametroInformado(object sender, NavigationParameters navigationParameters) {
            if (HelperObject.IsNotNull(Dto)) { return; }
            var dto = navigationParameters["OrcamentoIndustriaDto"] as OrcamentoIndustriaDto;
            if (HelperObject.IsNull(dto)) { return; }
            _selecaoNavigateParameterCallBack = navigationParameters[typeof(SelecaoNavigateParameterCallBack<OrcamentoIndustriaDto>).Name] as SelecaoNavigateParameterCallBack<OrcamentoIndustriaDto>;
            Dto = dto;
            ItensRelacao.Adicionar(
                dto.Itens.Select(
                    x => { return new ItemRelacaoProdutoProduzidoAprovadoViewModel(x); }));
        }

        /// <summary>
        /// All returns true for an empty list, so a quote with no items can be saved.
        /// </summary>
        private bool PodeGravar() {
            return
                HelperObject.IsNotNull(ItensRelacao) &&
                (ItensRelacao.Itens.All(x => x.Valido));
        }

        /// <summary>
        /// Items are replaced by the wrappers' Model objects, in list order, before the caller's
        /// callback receives the same DTO.
        /// </summary>
        private void Gravar() {
            Dto.Itens = ItensRelacao.Itens.Select(x => x.Model).ToListEmptyWhenNull();
            _selecaoNavigateParameterCallBack.CallBack.Invoke(Dto);
            FecharView();
        }

        public OrcamentoIndustriaDto Dto { get; private set; }

        public Lista<ItemRelacaoProdutoProduzidoAprovadoViewModel> ItensRelacao { get; set; }

        public ICommand GravarCommand { get; set; }

        /// <summary>
        /// Unsubscribes before disposing the list so no parameter event reaches a disposed list.
        /// </summary>
        public override void Dispose() {
            ParametroInformado -= OnParametroInformado;
            ItensRelacao.Dispose();
            ItensRelacao = null;
            base.Dispose();
        }

    }

}
