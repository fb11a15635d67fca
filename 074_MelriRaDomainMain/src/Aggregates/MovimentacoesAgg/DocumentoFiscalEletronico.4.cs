/*
 * Part of an abstract electronic fiscal document aggregate that records history entries, offers
 * the situations a document may move to next, and writes observation text for referenced
 * documents. Incoming history entries go through the base AdicionarHistorico override, which
 * passes each entry to a set of per-situation handlers. Each handler calls the typed
 * AdicionarHistorico overload with the data for its situation, and some also raise domain events
 * or apply contingency. It also copies numbering on update and adds the document's own fields to
 * the base factory chain.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using MelriRa.Infrastructure.Crosscutting.Extensions;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

    using MelriRa.Domain.Core.Events;

    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
    using MelriRa.Domain.Main.Events.MovimentacoesEv;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;

    public abstract partial class DocumentoFiscalEletronico : NotaFiscal, IDocumentoFiscalEletronico, IMovimentacaoIndicadorOperacaoConsumidorFinal, IMovimentacaoIndicadorPresencaComprador
    {
        public DocumentoFiscalEletronico()
        {
        }

        /// <summary>
        /// The base class records the entry first. Then every handler runs in turn, and each one
        /// does nothing unless the entry's situation matches its type, so the entry is sorted by
        /// its situation without a switch.
        /// </summary>
        public override void AdicionarHistorico(Historico historico)
        {
            base.AdicionarHistorico(historico);
            this.AdicionarHistoricoTransmitido(historico);
            this.AdicionarHistoricoAutorizado(historico);
            this.AdicionarHistoricoRejeitado(historico);
            this.AdicionarHistoricoInutilizado(historico);
            this.AdicionarHistoricoContingencia(historico);
            this.AdicionarHistoricoDenegado(historico);
        }

        private void AdicionarHistoricoTransmitido(Historico a)
        {
            // A transmitted entry is refused with an exception when the document's current
            // situation is already Concluido. Otherwise the sent and returned XML from the entry
            // are recorded.
            if (HelperObject.Is<Transmitido>(a.Situacao))
            {
                if (this.Situacao is Concluido)
                {
                    throw new Exception(string.Format("{0} {1} não pode ser cancelado.", this.GetType().Name, this.Situacao.Descricao));
                }

                this.AdicionarHistorico(a.Situacao, a.UsuarioEmpresa, a.DataHora, null, null, HelperObject.To<HistoricoTransmitido>(a).XmlEnviado, HelperObject.To<HistoricoTransmitido>(a).XmlRetornado);
            }
        }

        private void AdicionarHistoricoAutorizado(Historico a)
        {
            if (HelperObject.Is<Autorizado>(a.Situacao))
            {
                // The protocol and reason are stored with zeros in the two numeric slots. The
                // event is raised only after the entry has been added, so handlers see the
                // authorized history.
                this.AdicionarHistorico(a.Situacao, a.UsuarioEmpresa, a.DataHora, null, HelperObject.To<HistoricoAutorizado>(a).Protocolo, 0, 0, HelperObject.To<HistoricoAutorizado>(a).Motivo);
                DomainEvent.Raise(new AutorizouDocumentoFiscalEvent(this));
            }
        }

        private void AdicionarHistoricoRejeitado(Historico a)
        {
            if (HelperObject.Is<Rejeitado>(a.Situacao))
            {
                this.AdicionarHistorico(a.Situacao, a.UsuarioEmpresa, a.DataHora, ((HistoricoRejeitado) a).Justificativa, null);
            }
        }

        private void AdicionarHistoricoInutilizado(Historico a)
        {
            if (HelperObject.Is<Inutilizado>(a.Situacao))
            {
                this.AdicionarHistorico(a.Situacao, a.UsuarioEmpresa, a.DataHora, null, null);
            }
        }

        private void AdicionarHistoricoContingencia(Historico a)
        {
            if (HelperObject.Is<Contingencia>(a.Situacao))
            {
                // If the cast gives null, the null-conditional comparison is false and the else
                // branch runs. The FSDA form records the entry with its last flag set from the
                // same comparison, which is true on this path, and it does not call
                // AplicarContingencia.
                if (HelperObject.To<HistoricoContingencia>(a)?.FormEmissao == ContingenciaFormaEmissao.FSDA)
                {
                    this.AdicionarHistorico(a.Situacao, a.UsuarioEmpresa, a.DataHora, null, null, 0, 0, null, false, null, default(DateTime), HelperObject.To<HistoricoContingencia>(a)?.FormEmissao == ContingenciaFormaEmissao.FSDA);
                }
                else
                {
                    this.AdicionarHistorico(a.Situacao, a.UsuarioEmpresa, a.DataHora, null, null);
                    // Every contingency form other than FSDA records a plain entry and then
                    // applies contingency from the entry.
                    this.AplicarContingencia(a);
                }
            }
        }

        /// <summary>
        /// This does nothing for any type other than NotaFiscalConsumidorEletronica and for offline
        /// emission. Otherwise the installments are made effective with the document number as
        /// text, cash installments are settled, and then Efetivar runs. After that the event is
        /// raised, so listeners see the settled, effective state.
        /// </summary>
        public virtual void ConcluirNotaFiscalConsumidorEletronica(Historico historico)
        {
            if (!(this is NotaFiscalConsumidorEletronica))
            {
                return;
            }

            if (HelperObject.To<NotaFiscalConsumidorEletronica>(this)?.EhEmissaoOffLine == true)
            {
                return;
            }

            this.PagamentoRecebimento.EfetivarParcelas(historico.UsuarioEmpresa, this.Numero.ToString(), false);
            this.PagamentoRecebimento.QuitarParcelasAVista(historico.UsuarioEmpresa, false);
            this.Efetivar();
            DomainEvent.Raise(new EfetivouDocumentoFiscalEvent(this));
        }

        private void AdicionarHistoricoDenegado(Historico a)
        {
            if (HelperObject.Is<Denegado>(a.Situacao))
            {
                this.AdicionarHistorico(a.Situacao, a.UsuarioEmpresa, a.DataHora, null, null);
            }
        }

        /// <summary>
        /// This records only when the entry's situation is Concluido. Any other situation is
        /// ignored.
        /// </summary>
        protected override void Concluir(Historico historico)
        {
            if (HelperObject.Is<Concluido>(historico.Situacao))
            {
                this.AdicionarHistorico(historico.Situacao, historico.UsuarioEmpresa, historico.DataHora, null, null);
            }
        }

        /// <summary>
        /// The list is rebuilt on every read. Inutilizado is offered from Aguardando, Transmitido,
        /// Rejeitado or Autorizado, but only when the company is a CNPJ holder. Cancelado is
        /// offered only from Concluido when the document is not Convertida. For example, an
        /// Autorizado document of a company that is not a CNPJ holder gets an empty list.
        /// </summary>
        public override IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            get
            {
                var situacoes = new List<SituacaoMovimentacao>();
                if (HelperObject.Is<Aguardando>(this.Situacao) || HelperObject.Is<Transmitido>(this.Situacao) || HelperObject.Is<Rejeitado>(this.Situacao) || HelperObject.Is<Autorizado>(Situacao))
                {
                    if (Empresa.IsCnpj)
                    {
                        situacoes.AddRange(new SituacaoMovimentacao[] {new Inutilizado()});
                    }
                }

                if (HelperObject.Is<Concluido>(this.Situacao) && !Convertida)
                {
                    situacoes.Add(new Cancelado());
                }

                return situacoes;
            }
        }

        /// <summary>
        /// The document's own Numero and Serie overwrite the incoming values before the base update
        /// runs, so the update keeps this document's numbering.
        /// </summary>
        public override Movimentacao Atualizar(Movimentacao movimentacao, string nomeUsuario)
        {
            movimentacao.Numero = this.Numero;
            movimentacao.Serie = this.Serie;
            return base.Atualizar(movimentacao, nomeUsuario);
        }

        /// <summary>
        /// When the flag is false nothing is added. When it is true, the totals are formatted as
        /// currency with two decimals using the current culture.
        /// </summary>
        public virtual void SetarAdicionarTotaisPisCofinsObservacaoNfe(bool adicionarTotaisPisCofins)
        {
            if (adicionarTotaisPisCofins == false)
            {
                return;
            }

            this.AdicionarObservacaoCalculo(string.Format("Total PIS: {0:c2} Total COFINS: {1:c2}", this.TotalPis, this.TotalCofins));
        }

        /// <summary>
        /// This extends the base factory chain with the fields of this document. A null
        /// referenced-document collection becomes an empty array, and the lot number is passed as
        /// text.
        /// </summary>
        protected override MovimentacaoFactory IniciarFactory(string nomeUsuario)
        {
            return base.IniciarFactory(nomeUsuario)
                .AdicionarNaturezaOperacao(this.NaturezaOperacao)
                .AdicionarTransportador(this.Transportador)
                .AdicionarModalidadeFrete(this.ModalidadeFrete)
                .AdicionarCpfCnpjAutorizacaoObterXmlNFe(this.ListaCpfCnpjAutorizacaoObterXmlDaNfe)
                .AdicionarDocumentosFiscaisReferenciados(this.DocumentosFiscaisReferenciados.ToListEmptyWhenNull().ToArray())
                .AdicionarInformacoesAdicionais(this.InformacoesAdicionais)
                .AdicionarIndicadorOperacaoConsumidorFinal(this.IndicadorOperacaoConsumidorFinal)
                .AdicionarIndicadorPresencaComprador(this.IndicadorPresencaComprador)
                .AdicionarNLoteNFe(this.NumeroLote.ToString())
                .AdicionarFinalidadeEmissaoNFe(this.FinalidadeEmissaoNfe);
        }

        /// <summary>
        /// The filter is deferred, so it is applied each time the result is enumerated, and it
        /// keeps only referenced movements whose Contador is positive.
        /// </summary>
        public virtual IEnumerable<MovimentacaoReferenciada> ObterMovimentacoesReferenciadasParaArquivoPh()
        {
            return this.MovimentacoesReferenciadas.Where(x => x.Contador > 0);
        }

        /// <summary>
        /// This appends the referenced access key to the calculation observations.
        /// </summary>
        private void AdicionarObservacaoChaveAcessoReferenciada(ChaveAcessoReferenciada a)
        {
            this.AdicionarObservacaoCalculo(
                string.Format("NF-e referenciada - {0} ", a.ChaveAcesso));
        }

        /// <summary>
        /// The emission date is reduced to month and year with FormatoData.MM_YYYY.
        /// </summary>
        private void AdicionarObservacaoCupomFiscalReferenciado(DocumentosFiscaisReferenciados.CupomFiscalReferenciado a)
        {
            this.AdicionarObservacaoCalculo(
                string.Format(
                    "CF referenciado - Coo: {0} Ecf: {1} Emissão: {2} Número de fabricação do ECF: {3} ",
                    a.NumeroCoo,
                    a.NumeroEcf, a.DataEmissaoCupomFiscal.ToString(FormatoData.MM_YYYY),
                    a.NumeroFabricacaoEcf));
        }

        private void AdicionarObservacaoNotaFiscalReferenciada(NotaFiscalReferenciada a)
        {
            // Only an object whose runtime type is exactly NotaFiscalReferenciada writes this
            // text. An instance of any derived type adds nothing here.
            if (HelperObject.IsExactlyObject<NotaFiscalReferenciada>(a))
            {
                this.AdicionarObservacaoCalculo(
                    string.Format(
                        "NF referenciada - Número: {0} Modelo: {1} Série: {2} Emissão: {3} ",
                        a.Numero, a.Modelo.Codigo,
                        a.Serie,
                        a.DataEmissao.ToString(FormatoData.MM_YYYY)));
            }
        }

        private void AdicionarObservacaoNotaFiscalProdutorRuralReferenciada(NotaFiscalProdutorRuralReferenciada a)
        {
            // The exact-type check means an instance of any type derived from
            // NotaFiscalProdutorRuralReferenciada adds no observation. The emission date appears
            // twice, once through the MM/yyyy format specifier and once through
            // FormatoData.MM_YYYY.
            if (HelperObject.IsExactlyObject<NotaFiscalProdutorRuralReferenciada>(a))
            {
                this.AdicionarObservacaoCalculo(
                    string.Format(
                        "Nota fiscal de produtor rural referenciada - Mês e ano: {0:MM/yyyy} Número: {1} Modelo: {2} Série: {3} Emissão: {4} CNPJ: {5} IE: {6} ",
                        a.DataEmissao,
                        a.Numero,
                        a.Modelo.Codigo,
                        a.Serie,
                        a.DataEmissao.ToString(FormatoData.MM_YYYY),
                        a.Cnpj, a.InscricaoEstadual));
            }
        }
    }
}
