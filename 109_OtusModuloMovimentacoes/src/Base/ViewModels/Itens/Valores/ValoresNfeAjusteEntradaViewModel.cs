/*
 * Entrada-side values view model for adjustment NF-e items. It inherits everything from
 * ValoresEntradaViewModel and changes only how item totals are computed.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using System;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Valores
{
    public class ValoresNfeAjusteEntradaViewModel
        : ValoresEntradaViewModel
    {
        public ValoresNfeAjusteEntradaViewModel(ItemDto itemDto, MovimentacaoDto movimentacaoDto, Action calcularItem, Action<string, Action<ProdutoServicoEmpresaDto>> obterProdutoServicoEmpresa, Func<ItemDto, CustosDto> obterCustosItem) :
            base(itemDto, movimentacaoDto, calcularItem, obterProdutoServicoEmpresa, obterCustosItem) {}

        /// <summary>
        /// Items flagged CalculadoPeloSistema take their totals from ObterItemCalculado; all others
        /// are computed from the typed values.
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
