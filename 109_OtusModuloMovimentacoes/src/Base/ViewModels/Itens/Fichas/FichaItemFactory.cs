/*
 * Picks and builds the item-sheet view model for one movement item. Callers chain the Setar
 * methods, which each store one value and return the same factory, and then call Criar. Criar
 * reads the movement's Tipo and, in most branches, whether the item's ProdutoServico.Servico is a
 * ServicoDtoNull, and from that chooses a concrete FichaItem view model. Every stored delegate,
 * the navigation object and both DTOs go unchanged to the chosen constructor. The factory neither
 * checks nor clears them, so a reused instance keeps earlier values.
 */
using System;
using System.Collections.Generic;
using Otus.Infraestrutura.Constants;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Fichas.Incluir;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Fichas
{
    public class FichaItemFactory
    {
        /// <summary>
        /// Criar itself reads these two. _movimentacaoDto must be set before any call, and _itemDto
        /// must be set before any Tipo whose branch inspects ProdutoServico.Servico, or the
        /// dereference throws NullReferenceException.
        /// </summary>
        private ItemDto _itemDto;
        private MovimentacaoDto _movimentacaoDto;
        private Action<ItemDto, Action<ItemDto>> _obterItemCalculado;
        private Action<String, Action<ProdutoServicoEmpresaDto>> _obterProdutoServicoEmpresa;
        /// <summary>
        /// The delegates are only stored and forwarded, so a null one reaches the view model as
        /// null. This one goes only to FichaItemProdutoTributadoDocumentoFiscalImportacaoViewModel.
        /// </summary>
        private Action<IEnumerable<DeclaracaoImportacaoDto>, Action<IEnumerable<DeclaracaoImportacaoDto>>> _declararImportacao;
        private Func<AutorizacaoDto> _permitirVenderEstoqueSaldoNegativo;
        private Func<AutorizacaoDto> _permitirVenderAcimaDoLimiteDeDesconto;
        private Func<ItemDto, CustosDto> _obterCustosItem;
        private NavigationBase _navegarView;

        /// <summary>
        /// Like every Setar method, it overwrites the previous value and returns this, so calls
        /// chain in any order. Only the values present when Criar runs matter.
        /// </summary>
        public FichaItemFactory SetarItemDto(ItemDto itemDto)
        {
            this._itemDto = itemDto;
            return this;
        }

        public FichaItemFactory SetarNavegarView(NavigationBase navegarView)
        {
            this._navegarView = navegarView;
            return this;
        }

        public FichaItemFactory SetarMovimentacaoDto(MovimentacaoDto movimentacaoDto)
        {            
            this._movimentacaoDto = movimentacaoDto;
            return this;
        }

        public FichaItemFactory SetarObterItemCalculado(Action<ItemDto, Action<ItemDto>> obterItemCalculado)
        {
            this._obterItemCalculado = obterItemCalculado;
            return this;
        }

        public FichaItemFactory SetarObterProdutoServicoEmpresa(Action<String, Action<ProdutoServicoEmpresaDto>> obterProdutoServicoEmpresa)
        {
            this._obterProdutoServicoEmpresa = obterProdutoServicoEmpresa;
            return this;
        }

        public FichaItemFactory SetarDeclararImportacao(Action<IEnumerable<DeclaracaoImportacaoDto>, Action<IEnumerable<DeclaracaoImportacaoDto>>> declararImportacao)
        {
            this._declararImportacao = declararImportacao;
            return this;
        }

        public FichaItemFactory SetarPermitirVenderEstoqueSaldoNegativo(Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo)
        {
            this._permitirVenderEstoqueSaldoNegativo = permitirVenderEstoqueSaldoNegativo;
            return this;
        }

        public FichaItemFactory SetarPermitirVenderAcimaDoLimiteDeDesconto(Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto)
        {
            this._permitirVenderAcimaDoLimiteDeDesconto = permitirVenderAcimaDoLimiteDeDesconto;
            return this;
        }

        public FichaItemFactory SetarObterCustosItem(Func<ItemDto, CustosDto> obterCustosItem)
        {
            this._obterCustosItem = obterCustosItem;
            return this;
        }

        /// <summary>
        /// Chooses with a switch on _movimentacaoDto.Tipo. For example, a Saida item whose Servico
        /// is not a ServicoDtoNull gives FichaItemServicoSaidaObjetoViewModel, while the same item
        /// under NotaFiscalEletronica gives FichaItemServicoDocumentoFiscalViewModel.
        /// </summary>
        public FichaItemViewModelBase Criar()
        {
            switch (_movimentacaoDto.Tipo)
            {
                case TipoMovimentacao.Saida:
                    // The Is<ServicoDtoNull> test separates service items from product items. Only
                    // Saida, PedidoVenda, the two avulsa notes and the two electronic notes make
                    // this test.
                    if (!_itemDto.ProdutoServico.Servico.Is<ServicoDtoNull>())
                        return new FichaItemServicoSaidaObjetoViewModel(_itemDto, _obterItemCalculado, _obterProdutoServicoEmpresa, _movimentacaoDto, _permitirVenderEstoqueSaldoNegativo, _permitirVenderAcimaDoLimiteDeDesconto, _obterCustosItem, _navegarView);
                    return new FichaItemProdutoTributadoSaidaObjetoViewModel(_itemDto, _obterItemCalculado, _obterProdutoServicoEmpresa, _movimentacaoDto, _permitirVenderEstoqueSaldoNegativo, _permitirVenderAcimaDoLimiteDeDesconto, _obterCustosItem, _navegarView);
                case TipoMovimentacao.PedidoVenda:
                    if (!_itemDto.ProdutoServico.Servico.Is<ServicoDtoNull>())
                        return new FichaItemServicoViewModel(_itemDto, _obterItemCalculado, _obterProdutoServicoEmpresa, _movimentacaoDto, _permitirVenderEstoqueSaldoNegativo, _permitirVenderAcimaDoLimiteDeDesconto, _obterCustosItem, _navegarView);
                    return new FichaItemProdutoTributadoViewModel(_itemDto, _obterItemCalculado, _obterProdutoServicoEmpresa, _movimentacaoDto, _permitirVenderEstoqueSaldoNegativo, _permitirVenderAcimaDoLimiteDeDesconto, _obterCustosItem, _navegarView);
                // Entrada and Transferencia skip the service test, so a service item still gets
                // the product tax view model.
                case TipoMovimentacao.Entrada:
                    return new FichaItemProdutoTributadoViewModel(_itemDto, _obterItemCalculado, _obterProdutoServicoEmpresa, _movimentacaoDto, _permitirVenderEstoqueSaldoNegativo, _permitirVenderAcimaDoLimiteDeDesconto, _obterCustosItem, _navegarView);
                case TipoMovimentacao.Transferencia:
                    return new FichaItemProdutoTributadoViewModel(_itemDto, _obterItemCalculado, _obterProdutoServicoEmpresa, _movimentacaoDto, _permitirVenderEstoqueSaldoNegativo, _permitirVenderAcimaDoLimiteDeDesconto, _obterCustosItem, _navegarView);
                case TipoMovimentacao.NotaFiscalAvulsa:
                case TipoMovimentacao.NotaFiscalEntradaAvulsa:
                    // The test is inverted here: a ServicoDtoNull means a product, which is routed
                    // by operation nature, while a real service falls through to the service view
                    // model below.
                    if (_itemDto.ProdutoServico.Servico.Is<ServicoDtoNull>())
                    {
                        // This reads NaturezaOperacao, so it must be set for product items of
                        // these two types. Only NotaFiscalImportacao gets the import view model,
                        // the one constructor that takes _declararImportacao. The cast gives both
                        // conditional branches a common type.
                        return _movimentacaoDto.NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.NotaFiscalImportacao 
                                ? new FichaItemProdutoTributadoDocumentoFiscalImportacaoViewModel(_itemDto, _obterItemCalculado, _obterProdutoServicoEmpresa, _declararImportacao, _movimentacaoDto, _permitirVenderEstoqueSaldoNegativo, _permitirVenderAcimaDoLimiteDeDesconto, _obterCustosItem, _navegarView)
                                : (FichaItemViewModelBase) new FichaItemProdutoTributadoDocumentoFiscalViewModel(_itemDto, _obterItemCalculado, _obterProdutoServicoEmpresa, _movimentacaoDto, _permitirVenderEstoqueSaldoNegativo, _permitirVenderAcimaDoLimiteDeDesconto, _obterCustosItem, _navegarView);
                    }
                    return new FichaItemServicoDocumentoFiscalViewModel(_itemDto, _obterItemCalculado, _obterProdutoServicoEmpresa, _movimentacaoDto, _permitirVenderEstoqueSaldoNegativo, _permitirVenderAcimaDoLimiteDeDesconto, _obterCustosItem, _navegarView);
                case TipoMovimentacao.Orcamento:
                    // Orcamento gets the plain base view model, without the tax sub-view-models of
                    // the derived classes, whatever the item is.
                    return new FichaItemViewModelBase(_itemDto, _obterItemCalculado, _obterProdutoServicoEmpresa, _movimentacaoDto, _permitirVenderEstoqueSaldoNegativo, _permitirVenderAcimaDoLimiteDeDesconto, _obterCustosItem, _navegarView);
                case TipoMovimentacao.NotaFiscalConsumidorEletronica:
                case TipoMovimentacao.NotaFiscalEletronica:
                    if (!_itemDto.ProdutoServico.Servico.Is<ServicoDtoNull>())
                        return new FichaItemServicoDocumentoFiscalViewModel(_itemDto, _obterItemCalculado, _obterProdutoServicoEmpresa, _movimentacaoDto, _permitirVenderEstoqueSaldoNegativo, _permitirVenderAcimaDoLimiteDeDesconto, _obterCustosItem, _navegarView);
                    return new FichaItemProdutoTributadoDocumentoFiscalViewModel(_itemDto, _obterItemCalculado, _obterProdutoServicoEmpresa, _movimentacaoDto, _permitirVenderEstoqueSaldoNegativo, _permitirVenderAcimaDoLimiteDeDesconto, _obterCustosItem, _navegarView);
                case TipoMovimentacao.Projeto:
                    // Projeto always yields the service document view model without looking at the
                    // item.
                    return new FichaItemServicoDocumentoFiscalViewModel(_itemDto, _obterItemCalculado, _obterProdutoServicoEmpresa, _movimentacaoDto, _permitirVenderEstoqueSaldoNegativo, _permitirVenderAcimaDoLimiteDeDesconto, _obterCustosItem, _navegarView);
                default:
                    // Any other Tipo value throws NotImplementedException, so a new movement type
                    // needs its own case here before Criar works with it.
                    throw new NotImplementedException();
            }
        }
    }
}
