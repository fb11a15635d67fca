/*
 * Provides the service-item form shared by the fiscal-document and outgoing-object variants,
 * adding an ISS tax panel on top of FichaItemViewModelBase. ProjectedAsViewModel builds the panel
 * from the item Dto before the base projection. Totalizar feeds the item's ISS data to the panel,
 * and AtualizarDto copies the panel's values plus two municipal fields into a target item; each
 * method then continues to the base. The panel must exist before Totalizar or AtualizarDto is
 * called.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesMunicipal;
using System;
using System.Linq.Expressions;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Fichas
{
    public class FichaItemServicoViewModel : FichaItemViewModelBase
    {

        #region Constructors

        public FichaItemServicoViewModel(ItemDto baseDto, Action<ItemDto, Action<ItemDto>> obterItemCalculado, Action<string, Action<ProdutoServicoEmpresaDto>> obterProdutoServicoEmpresa, MovimentacaoDto movimentacaoDto, Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo, Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto, Func<ItemDto, CustosDto> obterCustosItem, NavigationBase navegarView)
            : base(baseDto, obterItemCalculado, obterProdutoServicoEmpresa, movimentacaoDto, permitirVenderEstoqueSaldoNegativo, permitirVenderAcimaDoLimiteDeDesconto, obterCustosItem, navegarView)
        {
        }

        #endregion Constructors

        #region Properties

        public ISSViewModel DadosIssViewModel
        {
            get { return GetProperty(() => DadosIssViewModel); }
            set { SetProperty(() => DadosIssViewModel, value); }
        }

        #endregion Properties

        #region Methods

        protected override void Totalizar(ItemDto itemDto)
        {
            // Iss is converted to TributacaoBaseDto for the panel's inner view model one level
            // deep, unlike the two-level nesting used for the PIS and COFINS panels.
            DadosIssViewModel.ViewModel.Totalizar(itemDto.Iss.To<TributacaoBaseDto>());
            base.Totalizar(itemDto);
        }

        public override void ProjectedAsViewModel()
        {
            // Unlike the subclass panels, the ISS panel is built from the item Dto alone, without
            // the movement.
            DadosIssViewModel = new ISSViewModel(Dto);
            DadosIssViewModel.ProjectedAsViewModel();
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var itemDto = dto as ItemDto;
            if (HelperObject.IsNull(itemDto)) return;

            DadosIssViewModel.AtualizarDto(ref itemDto);
            // These two fields come from this view model's own Dto rather than from the ISS panel.
            // They are set after the panel writes, so they override anything the panel put in the
            // same properties before base.AtualizarDto runs.
            itemDto.CodigoTributacaoMunicipio = Dto.CodigoTributacaoMunicipio;
            itemDto.DescritivoConcatenado = Dto.DescritivoConcatenado;
            base.AtualizarDto(ref itemDto);
        }

        #endregion Methods
    }
}
