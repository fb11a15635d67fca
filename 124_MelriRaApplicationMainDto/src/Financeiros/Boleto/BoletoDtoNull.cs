/*
 * Null-object bank slip whose overridden getters all return neutral values: zero, empty strings,
 * false, DateTime.MinValue, TimeSpan.Zero and the enum default. Code can therefore hold a slip
 * reference that is never null and still read every member. The received-installment link returns
 * a new null-object on each read.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;

namespace MelriRa.Application.Main.Dto.Financeiros.Boleto
{
    public class BoletoDtoNull : BoletoDto
    {
        public override int NumeroSequencialArquivoRemessaDiaria => 0;

        public override int NumeroSequencialArquivo => 0;

        public override string NossoNumero => string.Empty;

        /// <summary>
        /// default(SituacaoBoleto) is the enum value zero, whether or not a named member has that
        /// value.
        /// </summary>
        public override SituacaoBoleto SituacaoBoleto => default(SituacaoBoleto);

        /// <summary>
        /// DateTime cannot be null, so MinValue marks each absent date here.
        /// </summary>
        public override DateTime DataProcessamento => DateTime.MinValue;

        public override DateTime DataRemessa => DateTime.MinValue;

        public override RecebimentoBoletoDto ParcelaRecebimento => new RecebimentoBoletoDtoNull();

        public override bool Ativo => false;

        public override TimeSpan Versao => TimeSpan.Zero;

        public override string Id => string.Empty;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override string NossoNumeroFormatado => string.Empty;

        public override string Documento => string.Empty;

        public override bool SolicitacaoDeBaixa => false;

        public override bool AlteracaoVencimento => false;

        public override bool Antecipado => false;

        public override DateTime DataAntecipacao => DateTime.MinValue;

        public override string ParcelaPagamentoAntecipacaoReferencia => string.Empty;

        public override string AntecipadoToText => string.Empty;

        public override string ToText => string.Empty;
    }
}
