/*
 * Carries the data for settling one or more installments at once: the installments in Parcelas,
 * the account and payment species used, a timestamp, a due date for a new installment, surcharge,
 * discount, the settled amount and the AbaterJuro, AbaterMulta and ValoresTravados flags.
 * Reference and collection members start at non-null placeholders (empty lists, ContaDtoNull,
 * EspeciePagamentoDtoNull), and their setters reject null, so readers need no null checks.
 */
namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using MelriRa.Application.Main.Dto.Financeiros.Contas;
    using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;

    /// <summary>
    /// KnownType lets the data-contract serializer accept these types inside the graph, for example
    /// QuitacaoDtoNull in place of QuitacaoDto or RecebimentoDto items inside Parcelas.
    /// </summary>
    [KnownType(typeof(QuitacaoDtoNull))]
    [KnownType(typeof(PagamentoDto))]
    [KnownType(typeof(RecebimentoDto))]
    public class QuitacaoDto
    {
        private IEnumerable<PagamentoRecebimentoDto> parcelas = new List<PagamentoRecebimentoDto>();

        public virtual IEnumerable<PagamentoRecebimentoDto> Parcelas
        {
            get => parcelas;
            // Assigning null throws ArgumentNullException and keeps the previous value; an empty
            // sequence is accepted.
            set
            {
                { if (value == null) { throw new ArgumentNullException(nameof(value)); } }
                parcelas = value;
            }
        }

        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;

        public virtual DateTime DataVencimentoNovaParcela { get; set; } = DateTime.MinValue;

        private ContaDto conta = new ContaDtoNull();

        public virtual ContaDto Conta
        {
            get => conta;
            set
            {
                { if (value == null) { throw new ArgumentNullException(nameof(value)); } }
                conta = value;
            }
        }

        private EspeciePagamentoDto especiePagamento = new EspeciePagamentoDtoNull();

        public virtual EspeciePagamentoDto EspeciePagamento
        {
            get => especiePagamento;
            set
            {
                { if (value == null) { throw new ArgumentNullException(nameof(value)); } }
                especiePagamento = value;
            }
        }

        public virtual decimal Acrescimo { get; set; }

        public virtual decimal Desconto { get; set; }

        /// <summary>
        /// Valor do pagamento/recebimento sem juros e multa
        /// Valor original menos o abatimento menos o desconto mais acrescimo
        /// </summary>
        public virtual decimal ValorQuitado { get; set; }

        /// <summary>
        /// IEnumerable&lt;T&gt; is covariant, so an empty sequence of ContaDtoNull can be stored as
        /// IEnumerable&lt;ContaDto&gt;; Contas is not virtual, so QuitacaoDtoNull cannot override
        /// it and inherits this value.
        /// </summary>
        private IEnumerable<ContaDto> contas = Enumerable.Empty<ContaDtoNull>();

        public IEnumerable<ContaDto> Contas
        {
            get => contas;
            set
            {
                { if (value == null) { throw new ArgumentNullException(nameof(value)); } }
                contas = value;
            }
        }

        public virtual bool AbaterJuro { get; set; }

        public virtual bool AbaterMulta { get; set; }

        /// <summary>
        /// QuitacaoDtoNull does not override this flag, so on that type it keeps its normal get and
        /// set behavior.
        /// </summary>
        public virtual bool ValoresTravados { get; set; }
    }
}
