/*
 * Builder where SetarItemDto and SetarMovimentacaoDto must both be called before Criar. Criar
 * picks the exit side for PedidoVenda, PreVenda and Venda, and the entry side for PedidoCompra and
 * Compra. Any other type throws NotImplementedException. Only T exactly PisViewModel builds PIS;
 * any other T builds COFINS. The result is cast with as, so a T unrelated to the built class
 * yields null.
 */
using System;

using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS
{
    public class PISCOFINSFactory
    {
        private ItemDto _itemDto;
        private MovimentacaoDto _movimentacaoDto;

        public PISCOFINSFactory SetarItemDto(ItemDto itemDto)
        {
            _itemDto = itemDto;
            return this;
        }

        public PISCOFINSFactory SetarMovimentacaoDto(MovimentacaoDto movimentacaoDto)
        {
            _movimentacaoDto = movimentacaoDto;
            return this;
        }

        public T Criar<T>() where T : PISCOFINSViewModel
        {
            PISCOFINSViewModel viewModel;

            switch (_movimentacaoDto.Tipo)
            {
                case TipoMovimentacao.PedidoVenda:
                case TipoMovimentacao.PreVenda:
                case TipoMovimentacao.Venda:
                    viewModel = typeof(T) == typeof(PisViewModel)
                        ? new PISSaidaViewModel(_itemDto)
                        : new COFINSSaidaViewModel(_itemDto) as PISCOFINSViewModel;
                    break;
                case TipoMovimentacao.PedidoCompra:
                case TipoMovimentacao.Compra:
                    viewModel = typeof(T) == typeof(PisViewModel)
                        ? new PISEntradaViewModel(_itemDto)
                        : new COFINSEntradaViewModel(_itemDto) as PISCOFINSViewModel;
                    break;
                default:
                    throw new NotImplementedException();
            }

            return viewModel as T;
        }
    }
}
