/*
 * Item sheet for taxed products, holding ICMS and IPI sub-view-models plus the item's original
 * percentage. The factory uses it directly for Entrada, Transferencia and non-service PedidoVenda
 * items, and the fiscal-document and Saida sheets derive from it. ProjectedAsViewModel must run
 * before Totalizar or AtualizarDto, because it is what creates DadosIcmsViewModel and
 * DadosIpiViewModel.
 */
using System;
using Otus.Infraestrutura.Validations;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.IPI;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Fichas
{
    public class FichaItemProdutoTributadoViewModel : FichaItemViewModelBase
    {
        public FichaItemProdutoTributadoViewModel(ItemDto baseDto,
                                                  Action<ItemDto, Action<ItemDto>> obterItemCalculado,
                                                  Action<String, Action<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto>> obterProdutoServicoEmpresa,
                                                  MovimentacaoDto movimentacaoDto,
                                                  Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo,
                                                  Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto,
                                                  Func<ItemDto, MelriRa.Application.Main.Dto.Movimentacoes.CustosDto> obterCustosItem, NavigationBase navegarView)
            : base(baseDto, obterItemCalculado, obterProdutoServicoEmpresa, movimentacaoDto, permitirVenderEstoqueSaldoNegativo, permitirVenderAcimaDoLimiteDeDesconto, obterCustosItem, navegarView)
        {
        }

        public SituacaoTributariaViewModel DadosIcmsViewModel
        {
            get { return GetProperty(() => DadosIcmsViewModel); }
            set { SetProperty(() => DadosIcmsViewModel, value); }
        }

        public IPIViewModel DadosIpiViewModel
        {
            get { return GetProperty(() => DadosIpiViewModel); }
            set { SetProperty(() => DadosIpiViewModel, value); }
        }

        /// <summary>
        /// ICMS receives itemDto.Percentual as it is, while IPI receives Ipi converted with
        /// To&lt;TributacaoBaseDto&gt;. PercentualOriginal is refreshed from the recalculated item
        /// before the base class totals.
        /// </summary>
        protected override void Totalizar(ItemDto itemDto)
        {
            DadosIcmsViewModel.PercentualViewModel.ViewModel.Totalizar(itemDto.Percentual);
            DadosIpiViewModel.IpiViewModel.ViewModel.Totalizar(itemDto.Ipi.To<MelriRa.Application.Main.Dto.Cadastros.TributacaoBaseDto>());
            PercentualOriginal = itemDto.PercentualOriginal;
            base.Totalizar(itemDto);
        }

        public override void ProjectedAsViewModel()
        {
            // SituacaoTributariaFactory and IPIFactory each build their view model from the same
            // Dto and Movimentacao. Each view model is projected right after it is created.
            DadosIcmsViewModel = SituacaoTributariaFactory.Init().SetarItemDto(Dto).SetarMovimentacaoDto(Movimentacao).Criar();
            DadosIcmsViewModel.ProjectedAsViewModel();

            DadosIpiViewModel = IPIFactory.Init().SetarItemDto(Dto).SetarMovimentacaoDto(Movimentacao).Criar();
            DadosIpiViewModel.ProjectedAsViewModel();

            PercentualOriginal = Dto.PercentualOriginal;

            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// Captured from Dto on projection and from each recalculated item in Totalizar. The setter
        /// is private, so only those paths change it, and AtualizarDto copies it back.
        /// </summary>
        public PercentualDto PercentualOriginal { get; private set; }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConvertido = dto as ItemDto;

            if (dtoConvertido.IsNull())
                return;

            // This is written before the ICMS, IPI and base updates. If any of them also sets
            // PercentualOriginal on the ItemDto, that later value is the one kept.
            dtoConvertido.PercentualOriginal = PercentualOriginal;

            DadosIcmsViewModel.AtualizarDto(ref dtoConvertido);
            DadosIpiViewModel.AtualizarDto(ref dtoConvertido);
            base.AtualizarDto(ref dtoConvertido);
        }
    }
}
