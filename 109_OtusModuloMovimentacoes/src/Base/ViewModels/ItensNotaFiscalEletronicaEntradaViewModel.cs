/*
 * Extends the entry-movement items view model so that both the item-inclusion form and the
 * per-item edit sheet can open an import declaration editor. The constructor passes every callback
 * except the import declaration one to the base class. That one is kept in a field and attached to
 * each child view model the two overrides build. All other behaviour comes from the base.
 */
using System;
using System.Collections.Generic;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Fichas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class ItensNotaFiscalEletronicaEntradaViewModel : ItensMovimentacaoEntradaViewModel
    {
        /// <summary>
        /// Receives the current import declarations plus a continuation that gets the edited list
        /// back. The same instance is handed to the inclusion view model and to every edit sheet
        /// built here.
        /// </summary>
        private readonly Action<IEnumerable<DeclaracaoImportacaoDto>,
        Action<IEnumerable<DeclaracaoImportacaoDto>>> _declararImportacao;

        public ItensNotaFiscalEletronicaEntradaViewModel(MovimentacaoDto movimentacaoDto, Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico, Action<ItemDto, Action<ItemDto>, TributacaoEstadualDto, TributacaoFederalDto, TributacaoIbsCbsDto> criarItem, Action<ItemDto, Action<ItemDto>> obterItemCalculado, Action<ISelecaoCommandParameter, Action> navegarEstoque, Action<IEnumerable<DeclaracaoImportacaoDto>, Action<IEnumerable<DeclaracaoImportacaoDto>>> declararImportacao, Action obterMovimentacaoCalculada)
            : base(movimentacaoDto, pesquisarProdutoServico, criarItem, obterItemCalculado, navegarEstoque, obterMovimentacaoCalculada)
        {
            _declararImportacao = declararImportacao;
        }

        protected override void CriarInclusaoItemViewModel()
        {
            // The lambda forwards the item and its state, federal and IBS/CBS taxation to
            // AdicionarItem. The operation and taxation change handlers come from the base, and
            // the import declaration callback is attached last through the fluent setter.
            this.InclusaoItemViewModel = new InclusaoItemFatorConversaoViewModel(Dto, PesquisarProdutoServico, (itemDto, tributacaoEstadualDto, tributacaoFederalDto, tributacaoIbsCbs) => AdicionarItem(itemDto, tributacaoEstadualDto, tributacaoFederalDto, tributacaoIbsCbs), NavegarEstoque, AlterouOperacaoFiscal, AlterouTributacaoEstadual, AlterouTributacaoFederal, AlterouTributacaoIbsCbs).SetarDeclararImportacao(_declararImportacao);
        }

        protected override FichaItemFactory CriarFichaItemViewModel(ItemDto itemDtoEdicao)
        {
            // Starts a new factory for each edited item, bound to the movement Dto and the
            // callbacks for recalculating the item, searching products and declaring imports.
            return FluentFactory<FichaItemFactory>.Init()
                .SetarItemDto(itemDtoEdicao)
                .SetarMovimentacaoDto(Dto)
                .SetarObterItemCalculado(ObterItemCalculado)
                .SetarObterProdutoServicoEmpresa(PesquisarProdutoServico).SetarDeclararImportacao(_declararImportacao);
        }
    }
}
