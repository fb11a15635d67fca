/*
 * Handles the item list of an outgoing movement. It extends the shared item handling with kit
 * insertion, authorizations for negative stock and for exceeding the discount limit, person
 * lookup, item cost lookup and view navigation. Every one of these arrives as a constructor
 * delegate: six arguments go to the base class and the rest are kept here. The kept delegates are
 * handed on in two places: to the kit-aware inclusion view model built in
 * CriarInclusaoItemViewModel, and to each item form factory returned by CriarFichaItemViewModel.
 * Kit items come back through AdicionarKit, which routes them into the inherited AdicionarItens.
 */
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Collections.Generic;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Fichas;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class ItensMovimentacaoSaidaViewModel : ItensMovimentacaoViewModel
    {
        /// <summary>
        /// Turns a kit into items. Its fourth parameter is the callback that receives the created
        /// items.
        /// </summary>
        private readonly Action<KitDto, decimal, OperacaoFiscalDto, Action<IEnumerable<ItemDto>>, TributacaoEstadualDto, TributacaoFederalDto, TributacaoIbsCbsDto
            , bool, PessoaDto, PessoaDto> _criarItensKit;

        /// <summary>
        /// Provides the authorization that decides whether stock may be sold below zero. Both the
        /// inclusion view model and the item forms receive it.
        /// </summary>
        private readonly Func<AutorizacaoDto> _permitirVenderEstoqueSaldoNegativo;
        private readonly Func<string, IEnumerable<PessoaDto>> _obterPessoas;
        private readonly Func<ItemDto, CustosDto> _obterCustosItem;
        private readonly NavigationBase _navegarView;

        public ItensMovimentacaoSaidaViewModel(MovimentacaoDto movimentacaoDto,
            Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico,
            Action<ItemDto, Action<ItemDto>, TributacaoEstadualDto, TributacaoFederalDto, TributacaoIbsCbsDto> criarItem,
            Action<KitDto, decimal, OperacaoFiscalDto, Action<IEnumerable<ItemDto>>, TributacaoEstadualDto, TributacaoFederalDto, TributacaoIbsCbsDto, bool, PessoaDto, PessoaDto> criarItensKit,
            Action<ItemDto, Action<ItemDto>> obterItemCalculado,
            Action<ISelecaoCommandParameter, Action> navegarEstoque,
            Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo,
            Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto,
            Action obterMovimentacaoCalculada,
            Func<string, IEnumerable<PessoaDto>> obterPessoas,
            Func<ItemDto, CustosDto> obterCustosItem,
            NavigationBase navegarView)
            : base(movimentacaoDto,
                  pesquisarProdutoServico,
                  criarItem,
                  obterItemCalculado,
                  navegarEstoque,
                  obterMovimentacaoCalculada)
        {
            _criarItensKit = criarItensKit;
            _permitirVenderEstoqueSaldoNegativo = permitirVenderEstoqueSaldoNegativo;
            _obterPessoas = obterPessoas;
            _obterCustosItem = obterCustosItem;
            _navegarView = navegarView;
            // The discount-limit authorization is kept in an inherited member, not in a field of
            // this class, and CriarFichaItemViewModel reads it from there.
            PermitirVenderAcimaDoLimiteDeDesconto = permitirVenderAcimaDoLimiteDeDesconto;
        }

        /// <summary>
        /// Swaps in the kit-aware inclusion view model. It receives AdicionarKit so a chosen kit is
        /// expanded, plus the change handlers for the fiscal operation and the three tax settings.
        /// </summary>
        protected override void CriarInclusaoItemViewModel()
        {
            InclusaoItemViewModel = new InclusaoItemKitViewModel(Dto,
                PesquisarProdutoServico,
                AdicionarItem,
                NavegarEstoque,
                AdicionarKit,
                _permitirVenderEstoqueSaldoNegativo,
                _obterPessoas,
                AlterouOperacaoFiscal,
                AlterouTributacaoEstadual,
                AlterouTributacaoFederal,
                AlterouTributacaoIbsCbs);
        }

        /// <summary>
        /// Passes AdicionarItens as the callback so the items built from the kit are added to the
        /// list. Nothing is added here unless the delegate invokes that callback.
        /// </summary>
        protected void AdicionarKit(KitDto kitDto, decimal quantidade, OperacaoFiscalDto operacaoFiscal, TributacaoEstadualDto tributacaoEstadual, TributacaoFederalDto tributacaoFederal, TributacaoIbsCbsDto tributacaoIbsCbs
            , bool podeImportarServico, PessoaDto vendedor, PessoaDto tecnico)
        {
            _criarItensKit(kitDto, quantidade, operacaoFiscal, AdicionarItens, tributacaoEstadual, tributacaoFederal, tributacaoIbsCbs, podeImportarServico, vendedor, tecnico);
        }

        /// <summary>
        /// Takes the base form factory and chains the sale-specific authorizations, navigation and
        /// cost lookup onto it.
        /// </summary>
        protected override FichaItemFactory CriarFichaItemViewModel(ItemDto itemDtoEdicao)
        {
            return base.CriarFichaItemViewModel(itemDtoEdicao)
                .SetarPermitirVenderEstoqueSaldoNegativo(_permitirVenderEstoqueSaldoNegativo)
                .SetarPermitirVenderAcimaDoLimiteDeDesconto(PermitirVenderAcimaDoLimiteDeDesconto)
                .SetarNavegarView(_navegarView)
                .SetarObterCustosItem(_obterCustosItem);
        }

    }
}
