/*
 * Builds one Registro1000 entry for each NotaFiscal among the supplied movements and passes the
 * finished list to the instance returned by ArquivoDominioBuilder.GetInstance(). Callers start
 * with Criar, set the movements and fiscal operations through ComMovimentacoes and
 * ComOperacoesFiscais, and then call CriarRegistro1000. While it walks the notes, the loop may
 * register the client or supplier through Registro0010Builder or Registro0020Builder. It reads tax
 * data from the first matching item of each note and nests the records built by the Registro1010
 * to Registro1500 builders. ObterSituacaoDoDocumentoFiscalDominioPorCodigo supplies each record's
 * document situation.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using Cancelado = MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Cancelado;
using Denegado = MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Denegado;
using Inutilizado = MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Inutilizado;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro1000Builder
    {
        /// <summary>
        /// Only the elements that are NotaFiscal are turned into records, because CriarRegistro1000
        /// filters with OfType, and any other movement type is skipped without notice.
        /// </summary>
        public virtual IEnumerable<Movimentacao> Movimentacoes { get; protected set; }
        /// <summary>
        /// Used only to find the accounting code (CodigoContabil) whose CFOP code equals the CFOP
        /// of the note's first auxiliary item. When this is null, the null-conditional chain passes
        /// null as the accumulator code.
        /// </summary>
        public virtual IEnumerable<OperacaoFiscal> OperacoesFiscais { get; protected set; }

        /// <summary>
        /// Private, so Criar is the only way to start a builder, and it starts with both sequences
        /// null.
        /// </summary>
        private Registro1000Builder()
        {

        }
        /// <summary>
        /// Used only by Build to carry the current pair of sequences into a new instance.
        /// </summary>
        private Registro1000Builder(IEnumerable<Movimentacao> movimentacoes, IEnumerable<OperacaoFiscal> operacoesFiscais)
        {
            Movimentacoes = movimentacoes;
            OperacoesFiscais = operacoesFiscais;
        }
        /// <summary>
        /// Returns a fresh builder with the same two sequence references. The Com methods set the
        /// value on this instance first, so both the old and the returned builder hold it, and a
        /// chained call keeps the values set earlier.
        /// </summary>
        protected virtual Registro1000Builder Build()
        {
            return new Registro1000Builder(Movimentacoes, OperacoesFiscais);
        }
        public static Registro1000Builder Criar()
        {
            return new Registro1000Builder();
        }
        /// <summary>
        /// Stores the sequence as given, with no copy or filtering. It is enumerated only when
        /// CriarRegistro1000 runs, so a deferred query is evaluated at that point.
        /// </summary>
        public virtual Registro1000Builder ComMovimentacoes(IEnumerable<Movimentacao> movimentacoes)
        {
            Movimentacoes = movimentacoes;
            return this.Build();
        }
        /// <summary>
        /// Same pattern as ComMovimentacoes: it sets the value on this builder and returns a copy
        /// made by Build.
        /// </summary>
        public virtual Registro1000Builder ComOperacoesFiscais(IEnumerable<OperacaoFiscal> operacoesFiscais)
        {
            OperacoesFiscais = operacoesFiscais;
            return this.Build();
        }
        /// <summary>
        /// Movimentacoes must be set before this call, because Enumerable.OfType throws on a null
        /// source. Nothing is returned. When no NotaFiscal is present, an empty list is still
        /// handed to the file builder.
        /// </summary>
        public virtual void CriarRegistro1000()
        {
            var registroArquivo = new List<Registro1000>();

            // Walks the notes with an explicit enumerator, which is equivalent to a foreach loop,
            // and the using block disposes it at the end.
            using (IEnumerator<NotaFiscal> enumerador = this.Movimentacoes.OfType<NotaFiscal>().GetEnumerator())
            {
                while (enumerador.MoveNext())
                {
                    NotaFiscal notaFiscal = enumerador.Current;

                    // A sales return registers its counterparty as a client (0010), dated by the
                    // note's issue date.
                    if (notaFiscal.IsDevolucaoVenda())
                        Registro0010Builder.Criar().ComCliente(notaFiscal.Pessoa).ComDataMovimentacao(notaFiscal.DataHoraEmissao).AdicionarRegistro0010();

                    // Purchase notes and import entry notes register their counterparty as a
                    // supplier (0020) instead.
                    if (notaFiscal.Is<NotaFiscalCompra>() || notaFiscal.Is<NotaFiscalEletronicaEntradaImportacao>())
                        Registro0020Builder.Criar().ComFornecedor(notaFiscal.Pessoa).ComDataMovimentacao(notaFiscal.DataHoraEmissao).AdicionarRegistro0020();

                    // Assumes each note has at least one item implementing IItemDocumentoAuxiliar.
                    // Its operation supplies the CFOP used for the accumulator lookup, for ComCfop
                    // and for ComCfopDocumentoFiscal.
                    OperacaoFiscal operacaoFiscal = notaFiscal.Itens.OfType<IItemDocumentoAuxiliar>().FirstOrDefault().OperacaoFiscal;

                    IItemDocumentoFiscalProduto primeiroItemDocFiscalProduto =
                        notaFiscal.Itens.OfType<IItemDocumentoFiscalProduto>().FirstOrDefault();

                    // Stays null when the note has no product item, which makes the CST field
                    // below null as well.
                    ISituacaoTributaria situacaoTributaria = primeiroItemDocFiscalProduto == null
                        ? null
                        : primeiroItemDocFiscalProduto.Percentual.SituacaoTributaria;

                    // Comes from the first import item only, so it is null for notes without
                    // import items. Only the first declaration's number is written later.
                    IEnumerable<DeclaracaoImportacao> declaracoes = notaFiscal.Itens.OfType<IItemDocumentoFiscalProdutoImportacao>().FirstOrDefault()?.Declaracoes;

                    // Falls back to an empty sequence, so the drawback lookup later yields null
                    // instead of failing when there are no declarations.
                    IEnumerable<Adicao> adicoes = declaracoes.IsNotNull() && declaracoes.Any()
                        ? declaracoes.FirstOrDefault().Adicoes
                        : Enumerable.Empty<Adicao>();

                    // PIS and COFINS both come from the first auxiliary item only, and each line
                    // runs its own OfType query over the items.
                    IPISCOFINS pisCofins = notaFiscal.Itens.OfType<IItemDocumentoAuxiliar>().FirstOrDefault().PIS;
                    IPISCOFINS cofins = notaFiscal.Itens.OfType<IItemDocumentoAuxiliar>().FirstOrDefault().COFINS;
                    // Null when there is no product item, so ComCstIpi receives null.
                    IIPI ipi = primeiroItemDocFiscalProduto?.IPI;

                    // Fields with no source in the note are written as fixed null or zero. The CST
                    // uses the ICMS code padded to two digits when ToCSTICMS gives a value (for
                    // example 0 becomes "00"), and otherwise the CSOSN padded to three digits (for
                    // example 102 becomes "102"). The origin municipality falls back to 0 without
                    // an address. The municipal registration tries the legal-person history, then
                    // the natural-person history, then an empty string. The PIS and COFINS rates
                    // are 0 unless the tax object is IPISCOFINSTributado.
                    Registro1000 registro = Registro1000.Criar()
                        .ComCodigoEspecies(notaFiscal.Modelo.Modelo)
                        .ComInscricaoFornecedor(notaFiscal.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico())
                        .ComCodigoExclusaoDief(null)
                        .ComCodigoAcumulador(this.OperacoesFiscais?.FirstOrDefault(x => x.Cfop.Codigo.Equals(operacaoFiscal.Cfop.Codigo)).CodigoContabil.ToStringEmptyWhenNull())
                        .ComCfop(operacaoFiscal.Cfop.Codigo)
                        .ComSegmento(null)
                        .ComNumeroDocumento(notaFiscal.Numero)
                        .ComSerie(notaFiscal.Serie)
                        .ComNumeroDocumentoFinal(notaFiscal.Numero)
                        .ComDataEntrada(notaFiscal.DataHoraEntradaSaida)
                        .ComDataEmissao(notaFiscal.DataHoraEmissao)
                        .ComValorContabil(notaFiscal.Total)
                        .ComValorExclusaoDief(0)
                        .ComObservacao(notaFiscal.Observacao.ToStringEmptyWhenNull())
                        .ComModalidadeFrete(notaFiscal.ModalidadeFrete.ModalidadeEscrituracaoFiscal)
                        .ComEmissaoPropria(notaFiscal.Is<NotaFiscalEletronicaEntrada>())
                        .ComCfopEstendidoSE(null)
                        .ComCodigoTransferenciaCreditoRS(null)
                        .ComCodigoRecolhimentoIssRetido(null)
                        .ComCodigoRecolhimentoIrrf(null)
                        .ComCodigoObservacao(null)
                        .ComFatoGeradorCrf(null)
                        .ComFatoGeradorIrrf(null)
                        .ComValorFrete(notaFiscal.TotalFrete)
                        .ComValorSeguro(notaFiscal.TotalSeguro)
                        .ComValorDespesas(notaFiscal.TotalOutrasDespesas)
                        .ComValorPis(notaFiscal.TotalPis)
                        .ComCodigoIdentificaAntecipacaoTriburaria(null)
                        .ComValorCofins(notaFiscal.TotalCofins)
                        .ComValorCalculadoDareNota(0)
                        .ComAliquotaValorCalculadoDareNota(0)
                        .ComValorBaseCalculoIcmsSt(
                            notaFiscal.TotalBaseCalculoIcmsSubstituicaoTributaria)
                        .ComEntradasCujaSaidaIsenta(0)
                        .ComOutrasEntradasIsentas(0)
                        .ComValorTransporteIncluidoBase(0)
                        .ComCodigoResarcimento(null)
                        .ComValorProdutos(notaFiscal.TotalProdutos)
                        .ComMunicipioOrigem(
                            notaFiscal.Pessoa.EnderecoPrincipal?.Municipio?.CodigoIbge ?? 0)
                        .ComModeloDocumentoFiscal(notaFiscal.Modelo.Modelo)
                        .ComSituacaoDoDocumentoFiscalDominio(this.ObterSituacaoDoDocumentoFiscalDominioPorCodigo(notaFiscal))
                        .ComCodigoSituacaoTributaria(
                            situacaoTributaria?.ToCSTICMS()?
                                .Codigo.ToString("00") ??
                            situacaoTributaria?.ToCSOSN()
                                .Codigo.ToString("000"))
                        .ComSubSerie(notaFiscal.To<NotaFiscalCompra>()?.SubSerie)
                        .ComInscricaoEstadualFornecedor(notaFiscal.Pessoa.Ie.ToStringEmptyWhenNull())
                        .ComInscricaoMunicipalFornecedor(
                            notaFiscal.Pessoa.To<JuridicaHistorico>()?.RegistroMunicipal
                            ?? notaFiscal.Pessoa.To<FisicaHistorico>()?.RegistroMunicipal
                            ?? string.Empty)
                        .ComCodigoOperacaoPrestacao(null)
                        .ComValorDeduzidoReceitaTributavel(0)
                        .ComCompetencia(notaFiscal.DataHoraEmissao)
                        .ComOperacao(null)
                        .ComNumeroParecerFiscal(null)
                        .ComNumeroDeclaracaoImportacao(declaracoes?.FirstOrDefault()?.Numero)
                        .ComPossuiBeneficioFiscal(null)
                        .ComChaveNotaFiscalEletronica(notaFiscal.ObterChaveAcesso())
                        .ComCodigoRecolhimentoFethab(null)
                        .ComResponsavelRecolhimentoFethab(null)
                        .ComCfopDocumentoFiscal(operacaoFiscal.Cfop.Codigo)
                        .ComTipoCte(TipoCte.Subgrupo)
                        .ComCteReferencia(null)
                        .ComModalidadeImportacao(null)
                        .ComCodigoInformacaoComplementar(null)
                        .ComInformacaoComplementar(null)
                        .ComClasseConsumo(null)
                        .ComTipoLigacao(null)
                        .ComGrupoTensao(null)
                        .ComTipoAssinante(null)
                        .ComKwhConsumido(null)
                        .ComValorFornecidoConsumidoGasEnergiaEletrica(0)
                        .ComValorCobradoTerceiros(0)
                        .ComNumeroAtoConcessorioDrawback(adicoes.FirstOrDefault()?.NumeroDrawback)
                        .ComNaturezaFretePisCofins(null)
                        .ComCstPisCofins(pisCofins.CstPISCOFINS.Codigo)
                        .ComBaseCreditoPisCofins(null)
                        .ComValorServicosItensPisCofins(
                            notaFiscal.TotalServicos)
                        .ComBaseCalculoPisCofins(notaFiscal.BaseCalculoPisServicos)
                        .ComAliquotaPis(pisCofins.To<IPISCOFINSTributado>()?.Percentual ?? 0)
                        .ComAliquotaCofins(cofins.To<IPISCOFINSTributado>()?.Percentual ?? 0)
                        .ComChaveNFSe(null)
                        .ComNumeroProcessoAtoConcessorio(null)
                        .ComOrigemProcesso(null)
                        .ComDataEscrituracao(notaFiscal.DataHoraEntradaSaida)
                        .ComCfps(null)
                        .ComNaturezaReceitaPisCofins(
                            pisCofins.To<IPisCofinsNaturezaReceita>()?.NaturezaReceita?.Codigo.ToString())
                        .ComCstIpi(ipi?.CstIPI.Codigo.ToString())
                        .ComLancamentoScp(null)
                        .ComMunicipioDestino(notaFiscal.Pessoa.EnderecoPrincipal?.Municipio?.CodigoIbge.ToString() ?? string.Empty)
                        .ComPedagio(0)
                        .ComIpi(notaFiscal.TotalIpi)
                        .ComIcmsST(notaFiscal.ValorIcmsSubstituicaoTributaria)
                        .ComTipoServicoEfdReinf(null)
                        .ComRegistro1010(
                            Registro1010Builder.Criar().ComNotaFiscal(notaFiscal).CriarRegistro1010())
                        .ComRegistro1020(
                            Registro1020Builder.Criar().ComNotaFiscal(notaFiscal).CriarRegistro1020())
                        .ComRegistro1030(
                            Registro1030Builder.Criar().ComNotaFiscal(notaFiscal).CriarRegistro1030())
                        .ComRegistro1081(
                            Registro1081Builder.Criar().ComNotaFiscal(notaFiscal).CriarRegistro1081())
                        .ComRegistro1082(
                            Registro1082Builder.Criar().ComNotaFiscal(notaFiscal).CriarRegistro1082())
                        .ComRegistro1200(
                            Registro1200Builder.Criar().ComNotaFiscal(notaFiscal).CriarRegistro1200())
                        .ComRegistro1300(
                            Registro1300Builder.Criar().ComNotaFiscal(notaFiscal).CriarRegistro1300())
                        .ComRegistro1500(
                            Registro1500Builder.Criar().ComNotaFiscal(notaFiscal).CriarRegistro1500());

                    // Records are kept in the order the notes are enumerated.
                    registroArquivo.Add(registro);
                }
            }

            // The file builder receives the list only after the loop finishes, so an exception in
            // any note means no Registro1000 list is added.
            ArquivoDominioBuilder.GetInstance().GetArquivo().ComRegistro1000(registroArquivo);

        }
        
        /// <summary>
        /// The checks run in a fixed order and the first match wins. Cancelled, unusable and denied
        /// situations take precedence over every type or CFOP rule. Example: a concluded
        /// NotaFiscalCompra with NotaFiscalExtemporanea set and purpose NFeComplementar returns
        /// NotaFiscalExtemporaneaComplementar, and it never reaches the electronic complementary
        /// check below.
        /// </summary>
        public virtual SituacaoDoDocumentoFiscalDominio ObterSituacaoDoDocumentoFiscalDominioPorCodigo(DocumentoFiscal documentoFiscal)
        {
            if (documentoFiscal.Situacao.Is<Cancelado>())
                return SituacaoDoDocumentoFiscalDominio.NotaFiscalCancelada;

            if (documentoFiscal.Situacao.Is<Inutilizado>())
                return SituacaoDoDocumentoFiscalDominio.NotaFiscalInutilizada;

            if (documentoFiscal.Situacao.Is<Denegado>())
                return SituacaoDoDocumentoFiscalDominio.NotaFiscalDenegada;

            // The as cast gives null for any other document type, so the null-conditional in the
            // next condition skips the late-note rule for those types.
            NotaFiscalCompra notaFiscalCompra = documentoFiscal as NotaFiscalCompra;

            // A late purchase note is complementary or plain depending only on its NFe issue
            // purpose.
            if (documentoFiscal.Situacao.Is<Concluido>() && notaFiscalCompra?.NotaFiscalExtemporanea != null)
                return notaFiscalCompra.FinalidadeEmissaoNfe.Is<NFeComplementar>()
                    ? SituacaoDoDocumentoFiscalDominio.NotaFiscalExtemporaneaComplementar
                    : SituacaoDoDocumentoFiscalDominio.NotaFiscalExtemporanea;

            // The cast is guarded by the Is<NotaFiscalEletronica> test just before it, so it runs
            // only for electronic notes.
            if (documentoFiscal.Situacao.Is<Concluido>()
                && documentoFiscal.Is<NotaFiscalEletronica>()
                && ((NotaFiscalEletronica)documentoFiscal).FinalidadeEmissaoNfe.Is<NFeComplementar>())
                return SituacaoDoDocumentoFiscalDominio.NotaFiscalEletronicaComplementar;

            // A purchase note whose model is NotaFiscalAvulsa is classed as special regime.
            if (documentoFiscal.Is<NotaFiscalCompra>() && documentoFiscal.Modelo.Is<NotaFiscalAvulsa>())
                return SituacaoDoDocumentoFiscalDominio.NotaFiscalRegimeEspecial;

            // Any auxiliary item with CFOP 5929 or 6929 marks the whole document as special
            // regime. A single matching item is enough.
            if (documentoFiscal.Itens.OfType<IItemDocumentoAuxiliar>().Any(item => item.OperacaoFiscal.Cfop.Codigo.In(new[] { 5929, 6929 })))
                return SituacaoDoDocumentoFiscalDominio.NotaFiscalRegimeEspecial;

            // A NotaFiscal whose operation nature has base type EletronicaComplementar also maps
            // to special regime, and the cast is guarded by the preceding Is<NotaFiscal> check.
            if (documentoFiscal.Is<NotaFiscal>()
                && ((NotaFiscal)documentoFiscal).NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.EletronicaComplementar)
                return SituacaoDoDocumentoFiscalDominio.NotaFiscalRegimeEspecial;

            // Every document that matched none of the rules above is reported as a regular
            // NotaFiscal.
            return SituacaoDoDocumentoFiscalDominio.NotaFiscal;
        }
    }
}
