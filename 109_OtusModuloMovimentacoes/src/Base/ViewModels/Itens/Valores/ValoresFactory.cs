/*
 * Builds the values view model for one movement item. Callers chain the Setar methods to hand over
 * the movement, the item and the callbacks, then call Criar. Criar picks the concrete view model
 * from the movement's Tipo and, for NfeAjuste and Entrada, also from FinalidadeEmissaoNfe.Codigo.
 * Each setter only stores its argument and returns the same instance, so the setters can run in
 * any order but must all come before Criar. Anything left unset reaches the constructors as null.
 */
using System;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Valores
{
    public class ValoresFactory
    {
        private MovimentacaoDto _movimentacao;
        /// <summary>
        /// Takes a product id (the saída model passes Dto.ProdutoServico.Id) and a continuation
        /// that receives the loaded product-company record, since the Action itself returns
        /// nothing.
        /// </summary>
        private Action<string, Action<ProdutoServicoEmpresaDto>> _obterProdutoServicoEmpresa;
        private ItemDto _itemDto;
        private Action _calcularItem;
        /// <summary>
        /// Both authorisation callbacks reach only the saída-side models (ValoresSaidaViewModel and
        /// ValoresNfeAjusteSaidaViewModel); entrada and complementary models never get them.
        /// </summary>
        private Func<AutorizacaoDto> _permitirVenderEstoqueSaldoNegativo;
        private Func<AutorizacaoDto> _permitirVenderAcimaDoLimiteDeDesconto;
        private Func<ItemDto, CustosDto> _obterCustosItem;

        public ValoresFactory SetarMovimentacao(MovimentacaoDto movimentacao)
        {
            _movimentacao = movimentacao;
            return this;
        }

        public ValoresFactory SetarObterProdutoServicoEmpresa(Action<string, Action<ProdutoServicoEmpresaDto>> obterProdutoServicoEmpresa)
        {
            _obterProdutoServicoEmpresa = obterProdutoServicoEmpresa;
            return this;
        }

        public ValoresFactory SetarItemDto(ItemDto itemDto)
        {
            _itemDto = itemDto;
            return this;
        }

        public ValoresFactory SetarCalcularItem(Action calcularItem)
        {
            _calcularItem = calcularItem;
            return this;
        }

        public ValoresFactory SetarPermitirVenderEstoqueSaldoNegativo(Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo)
        {
            _permitirVenderEstoqueSaldoNegativo = permitirVenderEstoqueSaldoNegativo;
            return this;
        }

        public ValoresFactory SetarPermitirVenderAcimaDoLimiteDeDesconto(Func<AutorizacaoDto> permitirVenderVenderAcimaDoLimiteDeDesconto)
        {
            _permitirVenderAcimaDoLimiteDeDesconto = permitirVenderVenderAcimaDoLimiteDeDesconto;
            return this;
        }

        public ValoresFactory SetarObterCustosItem(Func<ItemDto, CustosDto> obterCustosItem)
        {
            _obterCustosItem = obterCustosItem;
            return this;
        }

        /// <summary>
        /// Reads _movimentacao.Tipo first, so SetarMovimentacao must have run before this.
        /// </summary>
        public ValoresViewModel Criar()
        {
            switch (_movimentacao.Tipo)
            {
                // All six outgoing types share ValoresSaidaViewModel with both authorisation
                // callbacks.
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Saida:
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Compensacao:
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Dav:
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Pedido:
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Orcamento:
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Devolucao:
                    return new ValoresSaidaViewModel(_itemDto, _movimentacao, _calcularItem, _obterProdutoServicoEmpresa, _permitirVenderEstoqueSaldoNegativo, _permitirVenderAcimaDoLimiteDeDesconto, _obterCustosItem);
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.NfeAjuste:
                    // Code 2 selects the complementary model, which skips quantity validation, and
                    // code 3 selects the saída-side adjustment model; any other code falls back to
                    // the plain saída model.
                    if (_movimentacao.FinalidadeEmissaoNfe.Codigo == 2)
                        return new ValoresNfeComplementarViewModel(_itemDto, _movimentacao, _calcularItem, _obterProdutoServicoEmpresa, _obterCustosItem);

                    if (_movimentacao.FinalidadeEmissaoNfe.Codigo == 3)
                        return new ValoresNfeAjusteSaidaViewModel(_itemDto, _movimentacao, _calcularItem, _obterProdutoServicoEmpresa, _permitirVenderEstoqueSaldoNegativo, _permitirVenderAcimaDoLimiteDeDesconto, _obterCustosItem);

                    return new ValoresSaidaViewModel(_itemDto, _movimentacao, _calcularItem, _obterProdutoServicoEmpresa, _permitirVenderEstoqueSaldoNegativo, _permitirVenderAcimaDoLimiteDeDesconto, _obterCustosItem);
                // Both of these types go straight to the entrada model, with no
                // FinalidadeEmissaoNfe check.
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalEntrada:
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.OrdemCompra:
                    return new ValoresEntradaViewModel(_itemDto, _movimentacao, _calcularItem, _obterProdutoServicoEmpresa, _obterCustosItem);
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Entrada:
                    // Same code split as NfeAjuste, except that code 3 gives the entrada-side
                    // adjustment model and the fallback is ValoresEntradaViewModel.
                    if (_movimentacao.FinalidadeEmissaoNfe.Codigo == 2)
                        return new ValoresNfeComplementarViewModel(_itemDto, _movimentacao, _calcularItem, _obterProdutoServicoEmpresa, _obterCustosItem);

                    if (_movimentacao.FinalidadeEmissaoNfe.Codigo == 3)
                        return new ValoresNfeAjusteEntradaViewModel(_itemDto, _movimentacao, _calcularItem, _obterProdutoServicoEmpresa, _obterCustosItem);

                    return new ValoresEntradaViewModel(_itemDto, _movimentacao, _calcularItem, _obterProdutoServicoEmpresa, _obterCustosItem);
                default:
                    // Any Tipo not listed above throws, so a new movement type needs its own case
                    // here before Criar can serve it.
                    throw new NotImplementedException();
            }
        }
    }
}
