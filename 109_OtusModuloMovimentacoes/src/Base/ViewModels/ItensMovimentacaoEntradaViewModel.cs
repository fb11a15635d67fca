/*
 * Entry-movement form of the items view model: the constructor hands every callback to the base
 * class unchanged, and the one difference is the override that chooses which inclusion view model
 * gets built.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class ItensMovimentacaoEntradaViewModel : ItensMovimentacaoViewModel
    {
        #region Construtores

        public ItensMovimentacaoEntradaViewModel(MovimentacaoDto movimentacaoDto,
            Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico,
            Action<ItemDto, Action<ItemDto>, TributacaoEstadualDto, TributacaoFederalDto, TributacaoIbsCbsDto> criarItem,
            Action<ItemDto, Action<ItemDto>> obterItemCalculado, Action<ISelecaoCommandParameter, Action> navegarEstoque,
            Action obterMovimentacaoCalculada)
            : base(movimentacaoDto, pesquisarProdutoServico, criarItem, obterItemCalculado, navegarEstoque, obterMovimentacaoCalculada)
        {
            
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Builds an InclusaoItemFatorConversaoViewModel as the inclusion view model, wiring it
        /// with the movement DTO, product search, AdicionarItem, stock navigation and the four
        /// handlers for changes to fiscal operation and to state, federal and IBS/CBS taxation.
        /// </summary>
        protected override void CriarInclusaoItemViewModel()
        {
            InclusaoItemViewModel = new InclusaoItemFatorConversaoViewModel(Dto, PesquisarProdutoServico,
                AdicionarItem, NavegarEstoque, AlterouOperacaoFiscal, AlterouTributacaoEstadual, AlterouTributacaoFederal, AlterouTributacaoIbsCbs);
        }

        #endregion
    }
}
