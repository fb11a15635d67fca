/*
 * Builds one Registro53 for each movement the electronic fiscal document references for the PH
 * file, leaving out referenced fiscal coupons. Each reference is resolved to its fiscal document
 * through the caller's lookup function. The record combines facts about the reference (direction,
 * own issue) with data from the resolved document (party, model, series, number, issue date,
 * access key). Registro50Builder sets the document and the lookup and checks the document before
 * calling this builder.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro53Builder
    {
        public virtual DocumentoFiscalEletronico DocumentoFiscal { get; protected set; }

        public virtual System.Func<ObjectId, Movimentacao> ActionObterMovimentacaoPorId { get; protected set; }

        private Registro53Builder() { }

        private Registro53Builder(DocumentoFiscalEletronico documentofiscal, System.Func<ObjectId, Movimentacao> actionobtermovimentacaoporid)
        {
            DocumentoFiscal = documentofiscal;
            ActionObterMovimentacaoPorId = actionobtermovimentacaoporid;
        }

        protected virtual Registro53Builder Build() => new Registro53Builder(DocumentoFiscal, ActionObterMovimentacaoPorId);

        public static Registro53Builder Criar() => new Registro53Builder();

        public virtual Registro53Builder ComDocumentoFiscal(DocumentoFiscalEletronico documentofiscal)
        {
            DocumentoFiscal = documentofiscal;
            return Build();
        }

        public virtual Registro53Builder ComActionObterMovimentacaoPorId(System.Func<ObjectId, Movimentacao> actionobtermovimentacaoporid)
        {
            ActionObterMovimentacaoPorId = actionobtermovimentacaoporid;
            return Build();
        }

        public virtual IEnumerable<Registro53> CriarRegistros53()
        {
            // Referenced fiscal coupons produce no record. The document must already be set,
            // because this method uses it without a check.
            var movimentacoesReferenciadas = DocumentoFiscal.ObterMovimentacoesReferenciadasParaArquivoPh().Where(mreferenciada => !mreferenciada.Is<CupomFiscalReferenciado>());
            // Pairs each reference with its resolved movement lazily. The lookup runs only when
            // the final ToList enumerates, once for each reference.
            var movimentacoesRelacionadas = movimentacoesReferenciadas.Select(mreferenciada => new { movimentacaoReferenciada = mreferenciada, movimentacao = ObterMovimentacaoReferenciada(mreferenciada) });

            // The operation is marked outgoing when the reference implements
            // IMovimentacaoSaidaReferenciada. It is marked own issue for every reference except a
            // purchase invoice reference.
            return movimentacoesRelacionadas.Select(movimentacoes => Registro53.Criar().ComTipoOperacaoSaida(movimentacoes.movimentacaoReferenciada.Is<IMovimentacaoSaidaReferenciada>())
                                                                                        .ComEmissaoPropria(movimentacoes.movimentacaoReferenciada.IsNot<NotaFiscalCompraReferenciada>())
                                                                                        .ComCnpjCpf(movimentacoes.movimentacao.Pessoa.CpfCnpj)
                                                                                        .ComCodigoModeloDocumentoFiscal(movimentacoes.movimentacao.Modelo.Codigo.ToString())
                                                                                        .ComSerie(movimentacoes.movimentacao.Serie)
                                                                                        .ComSubserie(movimentacoes.movimentacao.To<NotaFiscalCompra>()?.SubSerie)
                                                                                        .ComNumeroDocumentoFiscal(movimentacoes.movimentacao.Numero)
                                                                                        .ComDataEmissaoDocumento(movimentacoes.movimentacao.DataHoraEmissao)
                                                                                        .ComChaveEletronica(movimentacoes.movimentacao.ObterChaveAcesso())).ToList();
        }

        /// <summary>
        /// Resolves the reference's MovimentacaoReferencia id through the supplied lookup. The as
        /// cast turns any result that is not a DocumentoFiscal into null, so every referenced id
        /// must lead to a DocumentoFiscal for the member reads in CriarRegistros53 to succeed.
        /// </summary>
        private DocumentoFiscal ObterMovimentacaoReferenciada(MovimentacaoReferenciada movimentacaoReferenciada) => ActionObterMovimentacaoPorId(movimentacaoReferenciada.MovimentacaoReferencia) as DocumentoFiscal;
    }
}
