/*
 * Builds the referenced-document records (Dfr) for a goods invoice in the Fortes fiscal export.
 * One shared instance is configured through ComDocumentoFiscal and
 * ComActionObterMovimentacaoPorId, and Build must be called after both are set. Build keeps the
 * invoice's referenced movements that may produce a record and looks each one up through the
 * supplied function. It registers the movement's person with the participant builder, then fills
 * the record from the movement's concrete types. Because the instance is shared, each
 * configuration replaces the previous caller's values.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Aggregates.MovimentacoesAgg;
    using Aggregates.MovimentacoesAgg.Entradas;
    using Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
    using Aggregates.MovimentacoesAgg.PessoasHistorico;
    using Aggregates.MovimentacoesAgg.Saidas;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using Participantes;
    using Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;

    /// <summary>
    /// Monta o documento referenciado na nota
    /// </summary>
    public class DocumentoFiscalReferenciadoNotaFiscalMercadoriaBuilder
    {
        /// <summary>
        /// Created on the first GetInstance call and reused afterwards, so the DocumentoFiscal and
        /// lookup function set on it are seen by every later caller.
        /// </summary>
        private static DocumentoFiscalReferenciadoNotaFiscalMercadoriaBuilder _instancia;

        /// <summary>
        /// Construtor padrão
        /// </summary>
        private DocumentoFiscalReferenciadoNotaFiscalMercadoriaBuilder()
        {
        }

        /// <summary>
        /// Referencia para o documento fiscal pai
        /// </summary>
        public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }

        /// <summary>
        /// Referencia para a movimentação para consulta
        /// </summary>
        public virtual Func<string, Movimentacao> ActionObterMovimentacaoPorId { get; set; }

        /// <summary>
        /// Propriedade de acesso ao singleton da classe
        /// </summary>
        public static DocumentoFiscalReferenciadoNotaFiscalMercadoriaBuilder GetInstance()
        {
            // Returns the stored instance, or creates and stores one when none exists yet.
            return _instancia ?? (_instancia = new DocumentoFiscalReferenciadoNotaFiscalMercadoriaBuilder());
        }

        /// <summary>
        /// Objeto principal usado no build
        /// </summary>
        /// <param name="documentoFiscal"></param>
        public virtual DocumentoFiscalReferenciadoNotaFiscalMercadoriaBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;
            return this;
        }

        /// <summary>
        /// Informa a action que é para ser usada para obter a movimentação através do id
        /// </summary>
        /// <param name="actionObterMovimentacaoPorId"></param>
        public virtual DocumentoFiscalReferenciadoNotaFiscalMercadoriaBuilder ComActionObterMovimentacaoPorId(Func<string, Movimentacao> actionObterMovimentacaoPorId)
        {
            ActionObterMovimentacaoPorId = actionObterMovimentacaoPorId;
            return this;
        }

        /// <summary>
        /// Propriedade de leitura do resultado final do build
        /// </summary>
        public virtual IEnumerable<Dfr> Build()
        {
            // Only entries with PodeGerarDfr true yield a record; the Select runs once per kept
            // entry when the result is materialized at the end.
            return DocumentoFiscal.MovimentacoesReferenciadas
                    .Where(x => x.PodeGerarDfr)
                    .Select(a =>
                    {
                        // The referenced id is converted to string for the lookup, and the result
                        // is used without a null check, so the function must find a movement for
                        // every kept reference.
                        var mov = ActionObterMovimentacaoPorId.Invoke(a.MovimentacaoReferencia.ToString());

                        // Registers the person's reference with the participant builder only when
                        // the movement has a person.
                        if (mov.Pessoa.IsNotNull())
                        {
                            ParticipanteBuilder.GetInstance().AdicionarParticipanteReferencia(mov.Pessoa.PessoaReferencia.ToString());
                        }

                        // Saida when the reference implements IMovimentacaoSaidaReferenciada,
                        // otherwise Entrada; own document unless it is a
                        // NotaFiscalCompraReferenciada; sender/recipient is 0 when there is no
                        // person.
                        var dfr = Dfr.Criar()
                            .ComOperacao(a.Is<IMovimentacaoSaidaReferenciada>() ? TipoOperacao.Saida : TipoOperacao.Entrada)
                            .ComDocumentoProprio(!a.Is<NotaFiscalCompraReferenciada>())
                            .ComDataEmissao(a.DataHoraEmissao)
                            .ComNumero(a.Numero.ToString())
                            .ComRemetenteDestinatario(mov.Pessoa == null ? 0 : mov.Pessoa.PessoaReferencia.Increment);

                        mov.ToDo<DocumentoFiscal>(df => dfr = dfr.ComSerie(df.Serie).ComCodigoModelo(df.Modelo.Modelo));

                        mov.ToDo<NotaFiscalCompra>(compra => dfr = dfr.ComSubserie(compra.SubSerie));

                        mov.ToDo<DocumentoFiscalEletronico>(dfe => dfr = dfr.ComChaveEletronica(dfe.ChaveAcesso));

                        mov.ToDo<CupomFiscalEletronico>(cfe => dfr = dfr.ComChaveEletronica(cfe.ChaveAcesso));

                        mov.ToDo<NotaFiscalConsumidorEletronica>(nfce => dfr = dfr.ComChaveEletronica(nfce.ChaveAcesso));

                        return dfr;
                    })
                    .ToListEmptyWhenNull();
        }
    }
}
