/*
 * Builds the item-level IPI view model for an item, choosing the output or entry variant from the
 * movement's Tipo. Callers set the item and the movement through the chained setters, then call
 * Criar. Criar reads the movement's Tipo, so SetarMovimentacaoDto must be called first.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.IPI
{
    public class IPIFactory
    {
        /// <summary>
        /// Handed unchanged to whichever view model Criar builds.
        /// </summary>
        private ItemDto _itemDto;
        private MovimentacaoDto _movimentacaoDto;

        /// <summary>
        /// Returns this so the setters and Criar can be chained in one expression.
        /// </summary>
        public IPIFactory SetarItemDto(ItemDto itemDto)
        {
            _itemDto = itemDto;
            return this;
        }

        public IPIFactory SetarMovimentacaoDto(MovimentacaoDto movimentacaoDto)
        {
            _movimentacaoDto = movimentacaoDto;
            return this;
        }

        public IPIViewModel Criar()
        {
            switch (_movimentacaoDto.Tipo)
            {
                // NotaSaida through ConhecimentoTransporteRodoviarioSaida all map to the
                // output-side variant.
                case TipoMovimentacao.NotaSaida:
                case TipoMovimentacao.CupomFiscal:
                case TipoMovimentacao.OrdemServico:
                case TipoMovimentacao.DocumentoSaida:
                case TipoMovimentacao.ConhecimentoTransporteRodoviarioSaida:
                    return new IPISaidaViewModel(_itemDto);
                // Devolucao, DocumentoEntrada and DocumentoEntradaPessoal map to the entry-side
                // variant.
                case TipoMovimentacao.Devolucao:
                case TipoMovimentacao.DocumentoEntrada:
                case TipoMovimentacao.DocumentoEntradaPessoal:
                    return new IPIEntradaViewModel(_itemDto);
            }
            // Any movement type not listed above throws NotImplementedException rather than
            // returning null.
            throw new NotImplementedException();
        }
    }
}
