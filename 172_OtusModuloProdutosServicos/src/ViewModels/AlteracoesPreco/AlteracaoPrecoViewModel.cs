/*
 * Main view model for a price change. It holds the filter DTO and a TipoComboBoxViewModel that is
 * built with the service and an optional callback for calculated items. It also supplies list and
 * record titles and creates the form.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Form;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Identidades;
using Otus.Infraestrutura.Images;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Itens;
using Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Tipos;
using Prism.Regions;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco
{
    public class AlteracaoPrecoViewModel : ViewModelDtoBase<FiltroAlteracaoDto>, IViewModelPrincipal
    {
        private readonly IWService _service;

        /// <summary>
        /// This constructor leaves _service null and Tipo unset. CriarFormulario would then pass a
        /// null service to the form.
        /// </summary>
        public AlteracaoPrecoViewModel()
        {
        }

        public AlteracaoPrecoViewModel(FiltroAlteracaoDto dto, IWService service, Action<ItensViewModel> callback = null)
            : base(dto)
        {
            _service = service;
            // The callback is handed on to the type combo, which receives the calculated items.
            // When it is null, no items tab is created by this instance.
            Tipo = new TipoComboBoxViewModel(_service, callback);
        }

        #region Propriedades
        public TipoComboBoxViewModel Tipo
        {
            get { return GetProperty(() => Tipo); }
            set { SetProperty(() => Tipo, value); }
        }
        #endregion

        #region Métodos

        /// <summary>
        /// The form builds its own AlteracaoPrecoViewModel around the same Dto, with its own tab
        /// callback. It does not reuse this instance's Tipo.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new AlteracaoPrecoFormulario(Dto, _service);
        }

        public string ToTituloLista()
        {
            return "Alterações de preços";
        }

        public string ToTituloFicha()
        {
            return "Alteração de preço";
        }
        #endregion

        public override void ProjectedAsViewModel()
        {
        }
    }
}
