/*
 * Extends the product tax item sheet with PIS and COFINS sub-view-models for fiscal documents.
 * ProjectedAsViewModel creates and projects both before the inherited ICMS and IPI work. The two
 * properties stay null until then, so Totalizar and AtualizarDto must not run earlier. Both
 * overrides handle PIS, then COFINS, then defer to the inherited behaviour.
 */
using System;
using Otus.Infraestrutura.Validations;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Fichas
{
    public class FichaItemProdutoTributadoDocumentoFiscalViewModel : FichaItemProdutoTributadoViewModel
    {
        public FichaItemProdutoTributadoDocumentoFiscalViewModel(ItemDto baseDto,
                                                                 Action<ItemDto, Action<ItemDto>> obterItemCalculado,
                                                                 Action<String, Action<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto>> obterProdutoServicoEmpresa,
                                                                 MovimentacaoDto movimentacaoDto,
                                                                 Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo,
                                                                 Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto,
                                                                 Func<ItemDto, MelriRa.Application.Main.Dto.Movimentacoes.CustosDto> obterCustosItem, NavigationBase navegarView)
            : base(baseDto, obterItemCalculado, obterProdutoServicoEmpresa, movimentacaoDto, permitirVenderEstoqueSaldoNegativo, permitirVenderAcimaDoLimiteDeDesconto, obterCustosItem, navegarView)
        {
        }

        public PisViewModel DadosPisViewModel
        {
            get { return GetProperty(()=>DadosPisViewModel); }
            set { SetProperty(()=>DadosPisViewModel,value); }
        }

        public COFINSViewModel DadosCofinsViewModel
        {
            get { return GetProperty(()=>DadosCofinsViewModel); }
            set { SetProperty(()=>DadosCofinsViewModel,value); }
        }

        /// <summary>
        /// Pushes the recalculated item's Pis and Cofins, each converted with
        /// To&lt;TributacaoBaseDto&gt;, into the innermost view models reached through
        /// ViewModel.ViewModel. The base class then refreshes ICMS, IPI and PercentualOriginal.
        /// </summary>
        protected override void Totalizar(ItemDto itemDto)
        {
            DadosPisViewModel.ViewModel.ViewModel.Totalizar(itemDto.Pis.To<MelriRa.Application.Main.Dto.Cadastros.TributacaoBaseDto>());
            DadosCofinsViewModel.ViewModel.ViewModel.Totalizar(itemDto.Cofins.To<MelriRa.Application.Main.Dto.Cadastros.TributacaoBaseDto>());
            base.Totalizar(itemDto);
        }

        public override void ProjectedAsViewModel()
        {
            // Each sub-view-model comes from a fresh PISCOFINSFactory built from the same Dto and
            // Movimentacao. Criar's type argument asks for PisViewModel or COFINSViewModel.
            DadosPisViewModel = PISCOFINSFactory.Init().SetarItemDto(Dto).SetarMovimentacaoDto(Movimentacao).Criar<PisViewModel>();
            DadosCofinsViewModel = PISCOFINSFactory.Init().SetarItemDto(Dto).SetarMovimentacaoDto(Movimentacao).Criar<COFINSViewModel>();

            DadosPisViewModel.ProjectedAsViewModel();
            DadosCofinsViewModel.ProjectedAsViewModel();  
            
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A dto that is not an ItemDto, or is null, makes the whole update a no-op, base
            // included. The sub-view-models write into the same ItemDto object, which the caller
            // sees; the caller's dto variable itself is never reassigned.
            var dtoConvertido = dto as ItemDto;
            if (dtoConvertido.IsNull())
                return;

            DadosPisViewModel.AtualizarDto(ref dtoConvertido);
            DadosCofinsViewModel.AtualizarDto(ref dtoConvertido);
            base.AtualizarDto(ref dtoConvertido);            
        }
    }
}
