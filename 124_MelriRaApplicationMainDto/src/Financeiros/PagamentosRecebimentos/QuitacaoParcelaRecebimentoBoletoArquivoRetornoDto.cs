/*
 * Holds settlement data for one installment that is identified by the ParcelaReferencia string
 * rather than by an installment object, along with its timestamp, account, payment species,
 * surcharge, discount and settled amount. As in QuitacaoDto, string and reference members start at
 * empty or placeholder values, and their setters throw ArgumentNullException on null, so consumers
 * can read them without null checks.
 */
namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
    using System;
    using System.Runtime.Serialization;
    using MelriRa.Application.Main.Dto.Financeiros.Contas;
    using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;

    [KnownType(typeof(QuitacaoDtoNull))]
    public class QuitacaoParcelaRecebimentoBoletoArquivoRetornoDto
    {
        /// <summary>
        /// Starts empty, and the setter rejects null, so a reference that was never set reads as an
        /// empty string.
        /// </summary>
        private string parcelaReferencia = string.Empty;

        public virtual string ParcelaReferencia
        {
            get => parcelaReferencia;
            set
            {
                { if (value == null) { throw new ArgumentNullException(nameof(value)); } }
                parcelaReferencia = value;
            }
        }

        /// <summary>
        /// Stays DateTime.MinValue until a settlement time is assigned.
        /// </summary>
        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;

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
    }
}
