/*
 * Daily summary that bundles account movements, receipts and payments as three sequences. Each
 * sequence starts empty, and NullGuard rejects null assignments to any of them.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Financeiros.MovimentosConta
{
    [NullGuard(ValidationFlags.All)]
    public class ResumoDiarioDto
    {
        private IEnumerable<MovimentacaoRelatorioBaseDto> _movimentacoes = Enumerable.Empty<MovimentacaoRelatorioBaseDto>();
        private IEnumerable<PagamentoRecebimentoRelatorioDto> _recebimentos = Enumerable.Empty<PagamentoRecebimentoRelatorioDto>();
        /// <summary>
        /// The empty PagamentoDtoNull sequence is accepted as IEnumerable&lt;PagamentoDto&gt;
        /// through covariance. Because it is empty, it yields no elements of either type.
        /// </summary>
        private IEnumerable<PagamentoDto> _pagamentos = Enumerable.Empty<PagamentoDtoNull>();

        public IEnumerable<MovimentacaoRelatorioBaseDto> Movimentacoes
        {
            get => _movimentacoes;
            set => _movimentacoes = value;
        }
        public IEnumerable<PagamentoRecebimentoRelatorioDto> Recebimentos
        {
            get => _recebimentos;
            set => _recebimentos = value;
        }
        public IEnumerable<PagamentoDto> Pagamentos
        {
            get => _pagamentos;
            set => _pagamentos = value;
        }
    }
}
