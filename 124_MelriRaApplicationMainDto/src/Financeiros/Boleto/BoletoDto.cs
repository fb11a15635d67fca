/*
 * Holds a bank slip's data for transfer between layers: its number, status, processing and
 * remittance dates and sequence numbers, its prepayment flags and the receivable it collects.
 * Reference-typed properties sit on fields that start as empty strings or null-object instances,
 * so reads give a usable value instead of null unless null is assigned.
 */
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.Boleto
{
    /// <summary>
    /// Lets a data contract serializer accept a BoletoDtoNull instance wherever a BoletoDto is
    /// declared.
    /// </summary>
    [KnownType(typeof(BoletoDtoNull))]
    public class BoletoDto : EntityDto
    {
        public virtual string NossoNumero
        {
            get => nossoNumero;
            set => nossoNumero = value;
        }

        public virtual SituacaoBoleto SituacaoBoleto { get; set; }

        /// <summary>
        /// Starts as a RecebimentoBoletoDtoNull, so a slip with no assigned receivable reads zero
        /// amounts, MinValue dates and empty text from it instead of failing on null.
        /// </summary>
        public virtual RecebimentoBoletoDto ParcelaRecebimento
        {
            get => parcelaRecebimento;
            set => parcelaRecebimento = value;
        }

        /// <summary>
        /// DateTime.MinValue marks "not set" for this and the other date properties, because
        /// DateTime cannot hold null.
        /// </summary>
        public virtual DateTime DataProcessamento { get; set; } = System.DateTime.MinValue;

        public virtual DateTime DataRemessa { get; set; } = System.DateTime.MinValue;

        public virtual int NumeroSequencialArquivoRemessaDiaria { get; set; }

        public virtual int NumeroSequencialArquivo { get; set; }

        public virtual string NossoNumeroFormatado
        {
            get => nossoNumeroFormatado;
            set => nossoNumeroFormatado = value;
        }

        public virtual string Documento
        {
            get => documento;
            set => documento = value;
        }

        public virtual bool SolicitacaoDeBaixa { get; set; }

        public virtual bool AlteracaoVencimento { get; set; }

        public virtual bool Antecipado { get; set; }

        public virtual DateTime DataAntecipacao { get; set; } = System.DateTime.MinValue;

        public virtual string ParcelaPagamentoAntecipacaoReferencia
        {
            get => parcelaPagamentoAntecipacaoReferencia;
            set => parcelaPagamentoAntecipacaoReferencia = value;
        }

        /// <summary>
        /// Display text for the prepayment flag: "Sim" when Antecipado is true, otherwise "Não".
        /// </summary>
        public virtual string AntecipadoToText
        {
            get => Antecipado ? "Sim": "Não";
        }

        private string nossoNumero = string.Empty;
        private RecebimentoBoletoDto parcelaRecebimento = new RecebimentoBoletoDtoNull();
        private string nossoNumeroFormatado = string.Empty;
        private string documento = string.Empty;
        private string parcelaPagamentoAntecipacaoReferencia = string.Empty;
    }
}
