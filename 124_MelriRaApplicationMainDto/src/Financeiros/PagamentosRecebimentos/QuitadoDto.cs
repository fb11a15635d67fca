/*
 * Carries a set of installments together with an outstanding balance, as a data-contract type. The
 * KnownType attributes name four types that the data contract serializer should accept when they
 * appear in this object graph.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;

namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
    [KnownType(typeof(PagamentoDto))]
    [KnownType(typeof(PagamentoRecebimentoDto))]
    [KnownType(typeof(RecebimentoDto))]
    [KnownType(typeof(EspeciePagamentoChequeDto))]
    public class QuitadoDto
    {
        /// <summary>
        /// Starts as an empty sequence, so reading Parcelas before it is assigned yields no items
        /// rather than null.
        /// </summary>
        private IEnumerable<PagamentoRecebimentoDto> _parcelas = Enumerable.Empty<PagamentoRecebimentoDto>();
        public virtual IEnumerable<PagamentoRecebimentoDto> Parcelas
        {
            get => _parcelas;
            set => _parcelas = value;
        }

        public virtual decimal SaldoDevedor { get; set; }
    }
}
