/*
 * Flattens a boleto record into a view object. SetarBoleto copies the scalar fields, parses the
 * situation text into TipoSituacaoBoleto, and resolves the payment/receipt id and the account id
 * through the lookups in InformacaoPropriedade. The formatted nosso número comes from the resolved
 * payment/receipt record, not from the nossoNumero argument. Until SetarBoleto runs,
 * PagamentoRecebimento and Conta hold null-object instances.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;
using TalriBex.Framework.Models.PagamentosRecebimentos.Objects;
using TalriBex.Framework.Services.Dados;
using System;
using System.Linq;

namespace TalriBex.Framework.Models.PagamentosRecebimentos
{
    public class BoletoConversao
    {
        public void SetarBoleto(int id, string nossoNumero, string situacaoBoleto, DateTime dataProcessamento, DateTime dataRemessa, int numeroSequencialArquivoRemessa, int idPagamentoRecebimento, int idConta)
        {
            Id = id;
            NossoNumero = nossoNumero;
            SituacaoBoleto = situacaoBoleto.StringToEnum<TipoSituacaoBoleto>();
            DataProcessamento = dataProcessamento;
            DataRemessa = dataRemessa;
            NumeroSequencialArquivoRemessa = numeroSequencialArquivoRemessa;
            SetarPagamentoRecebimento(idPagamentoRecebimento);
            SetarConta(idConta);
        }

        private void SetarPagamentoRecebimento(int idPagamentoRecebimento)
        {
            // SingleOrDefault yields null when no record matches the id and throws when more than
            // one does. A null result is still handed to the PagamentoRecebimento constructor.
            var pagamentoRecebimento = InformacaoPropriedade.PagamentosRecebimentos[idPagamentoRecebimento].SingleOrDefault();
            PagamentoRecebimento = new PagamentoRecebimento(pagamentoRecebimento);
            // When no record was found, the formatted number falls back to an empty string instead
            // of null.
            SetarNossoNumeroFormatado(pagamentoRecebimento?.NossoNumeroFormatado ?? string.Empty);
        }

        private void SetarNossoNumeroFormatado(string nossoNumeroFormatado)
        {
            NossoNumeroFormatado = nossoNumeroFormatado;
        }

        private void SetarConta(int idConta)
        {
            Conta = new Conta(InformacaoPropriedade.Contas[idConta].SingleOrDefault());
        }

        public int Id { get; private set; }
        public string NossoNumero { get; private set; }
        public string NossoNumeroFormatado { get; private set; }
        public TipoSituacaoBoleto SituacaoBoleto { get; private set; }
        public DateTime DataProcessamento { get; private set; }
        public DateTime DataRemessa { get; private set; }
        public int NumeroSequencialArquivoRemessa { get; private set; }
        /// <summary>
        /// Unlike the other properties this one has a public setter, so callers can replace it
        /// after SetarBoleto.
        /// </summary>
        public PagamentoRecebimento PagamentoRecebimento { get; set; } = new PagamentoRecebimentoNull();
        public Conta Conta { get; private set; } = new ContaNull();
    }
}
