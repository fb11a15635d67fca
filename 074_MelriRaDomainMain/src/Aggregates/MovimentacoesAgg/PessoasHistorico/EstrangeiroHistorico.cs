/*
 * Represents a foreign person in the history records by reusing PessoaHistoricoBase and storing
 * the foreign identifier in the base's document slot. The constructor forwards every argument to
 * the base, passing idEstrangeiro as documento, and IdEstrangeiro reads it back from Documento.
 * DocumentoFormatado overrides the base text with a labelled form of that identifier.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico
{
    public class EstrangeiroHistorico : PessoaHistoricoBase
    {
        /// <summary>
        /// Only pessoaReferencia, nome, classificacao and idEstrangeiro are required. The rest
        /// default to null, and percentualFunrural defaults to 0. Arguments after
        /// emailsPedidoCompra are passed by name, so their order here need not match the base
        /// constructor.
        /// </summary>
        public EstrangeiroHistorico(ObjectId pessoaReferencia, string nome, Classificacao classificacao,
                                      string idEstrangeiro,
                                      IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal = null,
                                      IndicadorIeDestinatario indicadorIeDestinatario = null,
                                      EnderecoHistorico enderecoPrincipal = null,
                                      EnderecoHistorico enderecoEntrega = null,
                                      string telefonePrincipal = null,
                                      string emailPrincipal = null,
                                      IEnumerable<string> emailsNfe = null,
                                      IEnumerable<string> emailsOrcamento = null,
                                      IEnumerable<string> emailsPedidoVenda = null,
                                      IEnumerable<string> emailsOrdemServico = null,
                                      IEnumerable<string> emailsPedidoCompra = null,
                                      ClienteHistorico clienteHistorico = null,
                                      string rntrc = null,
                                      IEnumerable<string> celulares = null,
                                      string emailOrcamento = null,
                                      string telefoneWhatsApp = null,
                                      decimal percentualFunrural = 0)
            : base(pessoaReferencia, nome, classificacao, indicadorOperacaoConsumidorFinal,
                   indicadorIeDestinatario, enderecoPrincipal, enderecoEntrega, telefonePrincipal, emailPrincipal,
                   emailsNfe, emailsOrcamento, emailsPedidoVenda, emailsOrdemServico, emailsPedidoCompra,
                   clienteHistorico: clienteHistorico, documento: idEstrangeiro, rntrc: rntrc, celulares: celulares,
                   emailOrcamento: emailOrcamento, telefoneWhatsApp: telefoneWhatsApp, percentualFunrural: percentualFunrural)
        {
        }

        /// <summary>
        /// No separate field exists: the value is whatever Documento holds.
        /// </summary>
        public virtual String IdEstrangeiro => this.Documento;

        /// <summary>
        /// Example: with Documento "A1B2" this yields "Id. Estrangeiro: A1B2"; a null Documento
        /// concatenates as empty, giving "Id. Estrangeiro: ".
        /// </summary>
        public override string DocumentoFormatado => "Id. Estrangeiro: " + this.IdEstrangeiro;

        /// <summary>
        /// Runs the base parameterless constructor and sets nothing itself.
        /// </summary>
        public EstrangeiroHistorico()
        {
            
        }
    }
}
