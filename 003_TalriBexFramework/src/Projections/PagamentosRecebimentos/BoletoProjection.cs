/*
 * Builds a domain Boleto from a BoletoConversao through the fluent BoletoFactory. It fills the
 * Boleto from the source fields and from the company selected in InformacaoPadrao, and wraps any
 * failure so that the boleto's Id goes with the error.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;

namespace TalriBex.Framework.Projections.PagamentosRecebimentos
{
    public static class BoletoProjection
    {
        public static Boleto RetornaObjetoBoleto(this BoletoConversao boletoConversao)
        {
            try
            {
                // The parcel reference goes through ObjectId.Parse, so a PagamentoRecebimento Id
                // that is not a valid ObjectId string throws here and reaches the catch below. The
                // situation is converted between enum types by AnotherToEnum.
                return
                    FluentFactory<BoletoFactory>.Init()
                        .SetarContaReferencia(boletoConversao.Conta.Morfar().Id)
                        .SetarEmpresaReferencia(InformacaoPadrao.EmpresaSelecionada.Id)
                        .SetarNossoNumero(boletoConversao.NossoNumero)
                        .SetarNossoNumeroFormatado(boletoConversao.NossoNumeroFormatado)
                        .SetarSituacao(boletoConversao.SituacaoBoleto.AnotherToEnum<SituacaoBoleto>())
                        .SetarDataProcessamento(boletoConversao.DataProcessamento)
                        .SetarDataRemessa(boletoConversao.DataRemessa)
                        .SetarNumeroSequencialArquivoRemessa(boletoConversao.NumeroSequencialArquivoRemessa)
                        .SetarParcelaReceberReferencia(ObjectId.Parse(boletoConversao.PagamentoRecebimento.Id))
                        .Criar();
            }
            catch (Exception e)
            {
                ErrorInfo.GerarLog(boletoConversao);
                // The whole conversion object is logged before the rethrow, and the new message
                // keeps the original text and appends the Id, e.g. "Erro" with Id "7" becomes
                // "Erro - Id Boleto - 7".
                throw new Exception(string.Format("{0} - Id Boleto - {1}", e.Message, boletoConversao.Id), e.InnerException);
            }
        }
    }
}
