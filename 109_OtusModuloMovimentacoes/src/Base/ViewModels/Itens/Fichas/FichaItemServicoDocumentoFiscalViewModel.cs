/*
 * Extends the service-item form with PIS and COFINS tax panels, so a service item on a fiscal
 * document carries federal contribution data next to the ISS panel from the base.
 * ProjectedAsViewModel builds both panels from the current item Dto and Movimentacao. It must run
 * before Totalizar or AtualizarDto, because both dereference those panels. Each override handles
 * PIS, then COFINS, then defers to FichaItemServicoViewModel, which handles ISS before its own
 * base. Totals and DTO updates therefore flow from federal, to municipal, to general item data.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS;
using System;
using System.Linq.Expressions;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Fichas
{
    public class FichaItemServicoDocumentoFiscalViewModel : FichaItemServicoViewModel
    {
        #region Constructors

        public FichaItemServicoDocumentoFiscalViewModel(ItemDto baseDto, Action<ItemDto, Action<ItemDto>> obterItemCalculado, Action<string, Action<ProdutoServicoEmpresaDto>> obterProdutoServicoEmpresa, MovimentacaoDto movimentacaoDto, Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo, Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto, Func<ItemDto, CustosDto> obterCustosItem, NavigationBase navegarView)
            : base(baseDto, obterItemCalculado, obterProdutoServicoEmpresa, movimentacaoDto, permitirVenderEstoqueSaldoNegativo, permitirVenderAcimaDoLimiteDeDesconto, obterCustosItem, navegarView)
        {
        }

        #endregion Constructors

        #region Properties

        public PisViewModel DadosPisViewModel
        {
            get { return GetProperty(() => DadosPisViewModel); }
            set { SetProperty(() => DadosPisViewModel, value); }
        }

        public COFINSViewModel DadosCofinsViewModel
        {
            get { return GetProperty(() => DadosCofinsViewModel); }
            set { SetProperty(() => DadosCofinsViewModel, value); }
        }

        #endregion Properties

        #region Methods

        protected override void Totalizar(ItemDto itemDto)
        {
            // Pis is converted to the shared TributacaoBaseDto shape so it can be handed to the
            // Totalizar of the view model nested two levels inside the PIS panel.
            DadosPisViewModel.ViewModel.ViewModel.Totalizar(itemDto.Pis.To<TributacaoBaseDto>());
            DadosCofinsViewModel.ViewModel.ViewModel.Totalizar(itemDto.Cofins.To<TributacaoBaseDto>());
            base.Totalizar(itemDto);
        }

        public override void ProjectedAsViewModel()
        {
            // Both panels come from the same PISCOFINSFactory chain and receive the same item Dto
            // and movement, so they describe one item; only the type passed to Criar differs.
            DadosPisViewModel = FluentFactory<PISCOFINSFactory>.Init()
                .SetarItemDto(Dto)
                .SetarMovimentacaoDto(Movimentacao)
                .Criar<PisViewModel>();
            DadosCofinsViewModel = FluentFactory<PISCOFINSFactory>.Init()
                .SetarItemDto(Dto)
                .SetarMovimentacaoDto(Movimentacao)
                .Criar<COFINSViewModel>();

            // The panels are assigned and projected before the base projection runs, so they are
            // already non-null for anything the base projection goes on to call.
            DadosPisViewModel.ProjectedAsViewModel();
            DadosCofinsViewModel.ProjectedAsViewModel();
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var itemDto = dto as ItemDto;
            // A dto that is null or not an ItemDto is left unchanged: neither the panels nor any
            // base class writes to it.
            if (HelperObject.IsNull(itemDto)) return;

            DadosPisViewModel.AtualizarDto(ref itemDto);
            DadosCofinsViewModel.AtualizarDto(ref itemDto);
            base.AtualizarDto(ref itemDto);
        }

        #endregion Methods
    }
}
