/*
 * Turns a set of fiscal documents into Fortes Fiscal consumer-sale note records (Nvc), one record
 * per selected document. A caller gets the shared instance, supplies parameters, documents and
 * receipts through the fluent Com methods, then calls Build. Build keeps electronic consumer notes
 * and manual notes that are not PAF-ECF. It fills each record's header from the document and the
 * FortesFiscal parameters. For documents that are not cancelled, it attaches child records
 * produced by other shared builders, and along the way it feeds the nature-of-operation and
 * participant builders.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotaFiscaisVendaConsumidor
{
    public class NotasFiscaisVendaConsumidorBuilder
    {
        /// <summary>
        /// Single shared instance, so values set through the Com methods stay in place after Build;
        /// a later caller that skips a setter reuses the previous caller's documents, parameters or
        /// receipts.
        /// </summary>
        private static NotasFiscaisVendaConsumidorBuilder _instance;
        public virtual IEnumerable<DocumentoFiscal> DocumentosFiscais { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }
        /// <summary>
        /// Receipt instalments handed unchanged to the invoice builder for every document, so it
        /// can match them to each note.
        /// </summary>
        public virtual IEnumerable<ParcelaRecebimento> Recebimentos { get; protected set; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private NotasFiscaisVendaConsumidorBuilder()
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static NotasFiscaisVendaConsumidorBuilder GetInstance()
        {
            // Created on the first call; every later call returns that same object.
            return _instance = _instance ?? new NotasFiscaisVendaConsumidorBuilder();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual NotasFiscaisVendaConsumidorBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            this.Parametros = parametros;
            return this;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual NotasFiscaisVendaConsumidorBuilder ComDocumentosFiscais(IEnumerable<DocumentoFiscal> documentosFiscais)
        {
            this.DocumentosFiscais = documentosFiscais;
            return this;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual NotasFiscaisVendaConsumidorBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            Recebimentos = recebimentos;
            return this;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Nvc> Build()
        {
            // Because && binds tighter than ||, the filter reads as NFC-e OR (manual note AND NOT
            // PAF-ECF manual note). DocumentosFiscais must be set before Build, since LINQ's Where
            // throws on a null source. Parametros is dereferenced inside the projection, so it
            // must be set as well.
            return HelperIEnumerable.ToListEmptyWhenNull(this.DocumentosFiscais.Where(doc => doc is NotaFiscalConsumidorEletronica || doc is NotaFiscalManual && !(doc is NotaFiscalManualPafEcf)).Select(documento =>
            {
                // For a manual note the as-cast yields null, so the shared nature-of-operation
                // builder is given a null nature for that document.
                NaturezaOperacaoBuilder.GetInstance().ComNaturezaOperacao((documento as NotaFiscalConsumidorEletronica)?.NaturezaOperacao);

                // A participant reference is registered only for concluded documents that have a
                // person, so cancelled or pending notes add no participant to the shared list.
                if (documento.Situacao is Concluido && documento.Pessoa != null)
                    ParticipanteBuilder.GetInstance().AdicionarParticipanteReferencia(documento.Pessoa.PessoaReferencia.ToString());

                // Subserie, final number, form numbers and service are left null. The CSL and IRPJ
                // receipts and IRPJ withheld are zero. The exit date is the entry/exit date only
                // for NotaFiscal documents and the emission date otherwise. The participant code
                // becomes 0 when there is no person, and the presence indicator becomes 0 when the
                // document lacks the indicator interface. The cancellation reason is the
                // observation of the first history entry whose situation is Cancelado, or null
                // when none exists.
                var nvc = Nvc.Criar().ComEstabelecimento(this.Parametros.FortesFiscal.CodigoEstabelecimento)
                    .ComAidf(this.Parametros.FortesFiscal.NumeroAIDF)
                    .ComSerie(documento.Serie)
                    .ComSubserie(null)
                    .ComNumeroInicial(documento.Numero.ToString())
                    .ComNumeroFinal(null)
                    .ComFormularioInicial(null)
                    .ComFormularioFinal(null)
                    .ComDataEmissao(documento.DataHoraEmissao)
                    .ComSituacaoDocumento(documento.ObterSituacaoDocumentoFortesFiscal(documento.Empresa.EnderecoPrincipal?.ObterSiglaUf()))
                    .ComDataSaida(documento is NotaFiscal ? ((NotaFiscal)documento).DataHoraEntradaSaida : documento.DataHoraEmissao)
                    .ComTotalProdutos(documento.TotalProdutos)
                    .ComTotalDescontoGlobal(documento.TotalDescontos)
                    .ComQuantidadeItensProdutos(documento.Itens.Count())
                    .ComFatura(documento.ObterTipoFaturaFortesFiscal())
                    .ComReceitaTributavelCofins(documento.TotalBaseCalculoCofins)
                    .ComReceitaTributavelPis(documento.TotalBaseCalculoPis)
                    .ComReceitaTributavelCsl1(0)
                    .ComReceitaTributavelCsl2(0)
                    .ComReceitaTributavelIrpj1(0)
                    .ComReceitaTributavelIrpj2(0)
                    .ComReceitaTributavelIrpj3(0)
                    .ComReceitaTributavelIrpj4(0)
                    .ComObservacao(documento.Observacao)
                    .ComCodigoParticipante(documento.Pessoa?.PessoaReferencia.Increment ?? 0)
                    .ComUfParticipante(documento.Pessoa?.EnderecoPrincipal?.Municipio.Uf.Sigla)
                    .ComTipoMovimentacao(documento.Tipo)
                    .ComOutrasDespesas(documento.TotalOutrasDespesas)
                    .ComValorTotal(documento.Total)
                    .ComChaveEletronica((documento as NotaFiscalConsumidorEletronica)?.ChaveAcesso)
                    .ComMotivoCancelamento(documento.Situacao is Cancelado ? (documento.Historicos.FirstOrDefault(historico => historico.SituacaoMovimentacao is Cancelado))?.Observacao : null)
                    .ComNaturezaOperacao((documento as NotaFiscalConsumidorEletronica)?.NaturezaOperacao.Codigo ?? 0)
                    .ComIndicadorPresenca((documento as IMovimentacaoIndicadorPresencaComprador)?.IndicadorPresencaComprador.Codigo ?? 0)
                    .ComTotalServicoIss(documento.TotalServicos)
                    .ComIssRetido(documento.IssRetido > 0)
                    .ComCofinsRetidoFonte(documento.TotalCofinsSt)
                    .ComPisRetidoFonte(documento.TotalPisSt)
                    .ComCslRetidoFonte(documento.TotalCslRetido)
                    .ComIrpjRetidoFonte(0)
                    .ComInssRetidoFonte(documento.InssRetido)
                    .ComServico(null);

                // A cancelled note is exported with only its header; products, services, taxes,
                // payments and invoices are attached only to notes in any other situation.
                if (!(documento.Situacao is Cancelado))
                {
                    // Each child builder is a shared instance that is reconfigured with this
                    // document (and, where called, the parameters) right before its Build. Its
                    // output therefore reflects only the current note. The invoice builder also
                    // receives the receipt list, while the referenced-process and beneficiary
                    // builders are built without any document.
                    nvc = 
                       nvc.ComPnc(ProdutosNotaFiscalVendaConsumidorBuilder.GetInstance().ComDocumentoFiscal(documento).ComParametros(this.Parametros).Build())
                        .ComSvc(ServicosNotaFiscalVendaConsumidorBuilder.GetInstance().ComDocumentoFiscal(documento).ComParametros(this.Parametros).Build())
                        .ComTsc(TributacaoServicosNotaFiscalVendaConsumidorBuilder.GetInstance().ComParametros(this.Parametros).ComDocumentosFiscais(documento).Build())
                        .ComIvc(IcmsNotaFiscalVendaConsumidorBuilder.GetInstance().ComDocumentosFiscais(documento).ComParametros(this.Parametros).Build())
                        .ComOvc(documento.Situacao is Cancelado ? Enumerable.Empty<Ovc>() : OutrosValoresNotaFiscalVendaConsumidorBuilder.GetInstance().ComDocumentoFiscal(documento).ComParametros(this.Parametros).Build())
                        .ComNfp(FormasPagamentoNotaFiscalVendaConsumidorBuilder.GetInstance().ComDocumentoFiscal(documento).Build())
                       .ComFvc(FaturasNotaFiscalVendaConsumidorBuilder.GetInstance().ComDocumentoFiscal(documento).ComRecebimentos(this.Recebimentos).Build())
                       .ComPru(ProcessosReferenciadosNotaFiscalVendaConsumidorBuilder.GetInstance().Build())
                        .ComBce(BeneficiariosNotaFiscalEletronicaConsumidorFinalBuilder.GetInstance().Build());
                }

                // Returns the record, with children attached when the note is not cancelled.
                return nvc;
            }));
        }
    }
}
