/*
 * Turns a set of fiscal documents into Fortes Fiscal energy bill records (Cee) for the accounting
 * file export. Callers get the shared instance and set parameters, documents and payments through
 * the chained Com methods, then call Build. Build keeps the matching purchase notes and maps each
 * one to a Cee. Each Cee nests one Ice per item and one Fee for the note. The Fee holds a Tee per
 * installment, and each Tee holds a Bee per matching payment. While mapping, Build also registers
 * participants and complementary information in other shared builders.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisEnergiaEletrica;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais
{
    public class NotasFiscaisEnergiaEletricaBuilder
    {
        /// <summary>
        /// Single shared object: the Parametros, DocumentosFiscais and Pagamentos set by one caller
        /// stay in place for the next caller until they are overwritten.
        /// </summary>
        private static NotasFiscaisEnergiaEletricaBuilder instancia;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private NotasFiscaisEnergiaEletricaBuilder()
        {
        }

        public virtual IEnumerable<DocumentoFiscal> DocumentosFiscais { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual IEnumerable<ParcelaPagamento> Pagamentos { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual ParametrosArquivoContabilidade Parametros { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static NotasFiscaisEnergiaEletricaBuilder GetInstance()
        {
            // Creates the builder on the first call. Every later call returns that same object.
            return instancia ?? (instancia = new NotasFiscaisEnergiaEletricaBuilder());
        }

        /// <summary>
        /// Returns this so the three Com setters can be chained before Build. All three must be set
        /// first, because Build reads DocumentosFiscais and Parametros, and the nested Bee
        /// sequences read Pagamentos.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual NotasFiscaisEnergiaEletricaBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual NotasFiscaisEnergiaEletricaBuilder ComDocumentosFiscais(IEnumerable<DocumentoFiscal> documentosFiscais)
        {
            DocumentosFiscais = documentosFiscais;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual NotasFiscaisEnergiaEletricaBuilder ComPagamentos(IEnumerable<ParcelaPagamento> pagamentos)
        {
            Pagamentos = pagamentos;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Cee> Build()
        {
            // Keeps documents whose model code is "06" or "66" and whose situation is not
            // Cancelado. OfType then drops any of those that are not a NotaFiscalCompra, without
            // raising an error.
            return HelperIEnumerable.ToListEmptyWhenNull(DocumentosFiscais.Where(doc => (doc.Modelo.Modelo.Equals("06") || doc.Modelo.Modelo.Equals("66")) && HelperObject.IsNot<Cancelado>(doc.Situacao)).OfType<NotaFiscalCompra>().Select(notaFiscal =>
            {
                Emitente empresa = Parametros.ObterEmpresa() as Emitente;
                // Only the first item supplies the CFOP, the PIS/COFINS CST, the ICMS rate, the
                // CST/CSOSN and the exempt amount. A note whose items carry different taxation is
                // summarized by that first item.
                IItemDocumentoAuxiliar itemDocumentoAuxiliar = notaFiscal.Itens.FirstOrDefault() as IItemDocumentoAuxiliar;
                IItemDocumentoFiscalProduto percentuaisIcms = itemDocumentoAuxiliar as IItemDocumentoFiscalProduto;
                // The rate stays null when the first item is not an IItemDocumentoFiscalProduto or
                // its percentual yields no IPercentualTributado. In that case zero is written to
                // the record.
                decimal? aliquotaIcms = percentuaisIcms == null ? null : HelperObject.To<IPercentualTributado>(percentuaisIcms.Percentual)?.PercentualIcms;
                if (HelperObject.IsNotNull(notaFiscal.Pessoa))
                {
                    // Registers the supplier's reference string with the shared
                    // ParticipanteBuilder. The Cee itself points to the supplier through
                    // PessoaReferencia.Increment, or 0 when the note has no Pessoa.
                    ParticipanteBuilder.GetInstance()
                        .AdicionarParticipanteReferencia(notaFiscal.Pessoa.PessoaReferencia.ToString());
                }

                // The returned code is stored on the Cee to link it with the complementary
                // information record built from the note's additional data.
                int codigoInformacaoComplementar = InformacaoComplementarBuilder.GetInstance()
                    .AdicionarInformacaoComplementar(notaFiscal.DadosAdicionais);

                // Consumo adds up the Quantidade of every item, so items with 100 and 50 give 150.
                // Isentas is the first item's whole total when its percentual converts to
                // IPercentualNaoTributado, and zero otherwise. Cstb and Csosn receive the same
                // situation code. SimplesNacional is true for any regime code other than
                // RegimeNormal's.
                return Cee.Criar().ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento).ComAidf(string.Empty).ComSerie(notaFiscal.Serie).ComSubserie(notaFiscal.SubSerie).ComNumero(notaFiscal.Numero)
                    .ComFormularioInicial(string.Empty).ComDataEmissao(notaFiscal.DataHoraEmissao).ComDataEntrada(notaFiscal.DataHoraEntradaSaida)
                    .ComRemetenteDestinatario(notaFiscal.Pessoa?.PessoaReferencia.Increment ?? 0)
                    .ComDataVencimento(notaFiscal.Pagamento.ObterDataVencimento()).ComNumeroCliente(string.Empty).ComInscricao(string.Empty).ComConsumo(notaFiscal.Itens.Sum(x => x.Quantidade))
                    .ComTarifa(string.Empty).ComTaxaIluminacao(decimal.Zero).ComValorConsumo(notaFiscal.TotalBruto).ComOutrasDespesas(notaFiscal.TotalOutrasDespesas)
                    .ComAbatimentosDeducoes(notaFiscal.TotalDescontos).ComValorTotal(notaFiscal.Total)
                    .ComCfop(itemDocumentoAuxiliar.OperacaoFiscal.Cfop.Codigo).ComBaseCalculoIcms(notaFiscal.TotalBaseCalculoIcms).ComAliquotaIcms(aliquotaIcms ?? decimal.Zero)
                    .ComIcms(notaFiscal.TotalIcms).ComIsentas((percentuaisIcms != null ? HelperObject.To<IPercentualNaoTributado>(percentuaisIcms.Percentual) : null) != null ? itemDocumentoAuxiliar.Total : decimal.Zero)
                    .ComObservacao(notaFiscal.Observacao).ComCstb(percentuaisIcms != null ? percentuaisIcms.Percentual.SituacaoTributaria.Codigo : 0)
                    .ComUfColeta(notaFiscal.Empresa.EnderecoPrincipal.ObterSiglaUf()).ComMunicipioColeta(notaFiscal.Empresa.EnderecoPrincipal.Municipio.CodigoIbge)
                    .ComCodigoInformacaoComplementar(codigoInformacaoComplementar)
                    .ComCstCofinsPis(itemDocumentoAuxiliar.PIS.CstPISCOFINS.Codigo)
                    .ComCsosn(percentuaisIcms != null ? percentuaisIcms.Percentual.SituacaoTributaria.Codigo : 0)
                    .ComFatura(notaFiscal.ObterTipoFaturaFortesFiscal()).ComSimplesNacional(empresa.RegimeTributario.Codigo != RegimeNormal.CodigoRegimeTributario)
                    .ComIndustria(empresa.Sistema.Tipo == Sistema.MP)
                    .ComIce(notaFiscal.Itens.Select(x => Ice.Criar().ComDemandaFaturada(x.Quantidade).ComValorDemanda(x.Total)))
                    .ComFee(CriarFee(notaFiscal));
            }));
        }

        /// <summary>
        /// One Fee per note, carrying the note's number and total, with one Tee for each
        /// installment of the note's payment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Fee CriarFee(NotaFiscalCompra notaFiscal)
        {
            return Fee.Criar().ComNumeroFatura(notaFiscal.Numero).ComValorFatura(notaFiscal.Total)
                .ComTee(notaFiscal.Pagamento.Parcelas.Select(CriarTee));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Tee CriarTee(Parcela parcela)
        {
            // Payments are matched to the installment by Id. An installment with no matching
            // payment gets an empty Bee sequence. The Where runs on Pagamentos only when the
            // sequence is enumerated, so Pagamentos must still be set at that point.
            return Tee.Criar().ComTitulo(parcela.ObterTituloFortes()).ComDataVencimento(parcela.Vencimento).ComValorTitulo(parcela.Valor)
                .ComBee(Pagamentos.Where(x => x.Id.Equals(parcela.Id)).Select(CriarBee));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bee CriarBee(ParcelaPagamento pagamento)
        {
            // Maps one payment to a Bee. DataQuitacao becomes the settlement date, ValorQuitacao
            // the settled value, Acrescimo the interest, Desconto the discount and ValorTotal the
            // total.
            return Bee.Criar().ComDataBaixa(pagamento.DataQuitacao).ComValorBaixa(pagamento.ValorQuitacao).ComValorJuros(pagamento.Acrescimo)
                .ComValorDesconto(pagamento.Desconto).ComValorTotal(pagamento.ValorTotal);
        }
    }
}
