/*
 * Saída-side values view model for adjustment NF-e items, which ValoresFactory builds for
 * NfeAjuste movements whose FinalidadeEmissaoNfe.Codigo is 3. It keeps ValoresSaidaViewModel's
 * quantity, discount and price-table behaviour and changes only the totals calculation.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using System;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Valores
{
    public class ValoresNfeAjusteSaidaViewModel
        : ValoresSaidaViewModel
    {
        public ValoresNfeAjusteSaidaViewModel(ItemDto itemDto, MovimentacaoDto movimentacaoDto, Action calcularItem, Action<string, Action<ProdutoServicoEmpresaDto>> obterProdutoServicoEmpresa, Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo, Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto, Func<ItemDto, CustosDto> obterCustosItem) :
            base(itemDto, movimentacaoDto, calcularItem, obterProdutoServicoEmpresa, permitirVenderEstoqueSaldoNegativo, permitirVenderAcimaDoLimiteDeDesconto, obterCustosItem) {}

        /// <summary>
        /// When the flag is false, this runs the saída CalcularItemDigitado, which first copies
        /// Quantidade and Preco into Dto; when it is true, the system-computed values are fetched
        /// instead.
        /// </summary>
        protected override void CalcularTotaisItem()
        {
            if (Dto.CalculadoPeloSistema)
                ObterItemCalculado();
            else
                CalcularItemDigitado();
        }
    }
}
