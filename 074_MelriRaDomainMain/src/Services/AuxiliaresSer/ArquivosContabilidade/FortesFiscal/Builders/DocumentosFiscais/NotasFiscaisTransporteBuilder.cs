/*
 * Converts non-cancelled purchase notes of model "07" into Ntc records for a Fortes Fiscal export.
 * Each Ntc gets one Snt per item and one Fdt holding the note's installments, and each installment
 * carries its settlements. Callers set parameters, documents and payments through the chained Com
 * methods on the shared instance before calling Build, because Build reads all three. Building
 * also registers participant references and complementary information with the ParticipanteBuilder
 * and InformacaoComplementarBuilder singletons.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoTransporte;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.Participante;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais
{
    public class NotasFiscaisTransporteBuilder
    {
        /// <summary>
        /// The single shared instance. Values set through the Com methods stay on it between uses
        /// until they are replaced.
        /// </summary>
        private static NotasFiscaisTransporteBuilder _instance;
        public virtual IEnumerable<DocumentoFiscal> DocumentosFiscais { get; protected set; }
        public virtual IEnumerable<ParcelaPagamento> Pagamentos { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        /// <summary>
        /// The constructor is private, so instances can only be obtained through GetInstance.
        /// </summary>
        private NotasFiscaisTransporteBuilder()
        {
        }

        public static NotasFiscaisTransporteBuilder GetInstance()
        {
            // Creates the instance on the first call and returns that same object on every later
            // call.
            return _instance = _instance ?? new NotasFiscaisTransporteBuilder();
        }
        public virtual NotasFiscaisTransporteBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;

            // Returns the same builder so the Com calls can be chained before Build.
            return this;
        }

        public virtual NotasFiscaisTransporteBuilder ComDocumentosFiscais(IEnumerable<DocumentoFiscal> documentosFiscais)
        {
            DocumentosFiscais = documentosFiscais;

            return this;
        }

        /// <summary>
        /// These payments are matched to installments by Id in MontarFdt, so they must be set
        /// before Build runs.
        /// </summary>
        public virtual NotasFiscaisTransporteBuilder ComPagamentos(IEnumerable<ParcelaPagamento> pagamentos)
        {
            Pagamentos = pagamentos;
            return this;
        }

        public virtual IEnumerable<Ntc> Build()
        {
            // A note is kept only when its model string equals "07" exactly and its Situacao is
            // not Cancelado. OfType then drops any remaining document that is not a
            // NotaFiscalCompra. The projected sequence is passed to
            // HelperIEnumerable.ToListEmptyWhenNull.
            return HelperIEnumerable.ToListEmptyWhenNull(DocumentosFiscais.Where(doc => doc.Modelo.Modelo.Equals("07") && doc.Situacao is Cancelado == false).OfType<NotaFiscalCompra>().Select(notaFiscal =>
                {
                    // The company is fetched for each note. Because of the as-cast, ObterEmpresa
                    // must return an Emitente: empresa.RegimeTributario is read for
                    // ComSimplesNacional below and again in MontarSnt.
                    Emitente empresa = Parametros.ObterEmpresa() as Emitente;

                    // The participant reference is registered only when the note has a Pessoa. A
                    // note without a Pessoa gets 0 as its TomadorPrestador.
                    if (notaFiscal.Pessoa != null)
                        ParticipanteBuilder.GetInstance().AdicionarParticipanteReferencia(notaFiscal.Pessoa.PessoaReferencia.ToString());

                    // The code returned here is written to the Ntc through
                    // ComCodigoInformacaoComplementar.
                    var codigoInformacaoComplementar = InformacaoComplementarBuilder.GetInstance().AdicionarInformacaoComplementar(notaFiscal.DadosAdicionais);

                    // Only the first item supplies the CFOP, the ICMS rate, the exempt value and
                    // the CST. The note must therefore have at least one item implementing
                    // IItemDocumentoAuxiliar, since item.OperacaoFiscal is dereferenced below.
                    var item = notaFiscal.Itens.FirstOrDefault() as IItemDocumentoAuxiliar;
                    // This is null when the first item is not a product item. The ICMS rate,
                    // exempt value, Cstb and Csosn then all fall back to 0.
                    var itemComProduto = item as IItemDocumentoFiscalProduto;

                    // If the first item's Percentual converts to IPercentualTributado with
                    // PercentualIcms 12, the rate is 12. A null result becomes 0. Isentas takes
                    // the first item's Total only when its Percentual converts to
                    // IPercentualNaoTributado. Cstb and Csosn both receive the same
                    // SituacaoTributaria code. SimplesNacional is true for any regime code other
                    // than RegimeNormal's. QuantidadeItens counts every item, while ComSnt builds
                    // a line only for items implementing IItemDocumentoAuxiliar.
                    return Ntc.Criar()
                      .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                      .ComAidf(string.Empty)
                      .ComSerie(notaFiscal.Serie)
                      .ComSubserie(notaFiscal.SubSerie)
                      .ComNumero(notaFiscal.Numero)
                      .ComFormulario(string.Empty)
                      .ComDataEmissao(notaFiscal.DataHoraEmissao)
                      .ComDataEntrada(notaFiscal.DataHoraEntradaSaida)
                      .ComTomadorPrestador(notaFiscal.Pessoa != null ? notaFiscal.Pessoa.PessoaReferencia.Increment : 0)
                      .ComCfop(item.OperacaoFiscal.Cfop.Codigo)
                      .ComValorTotal(notaFiscal.Total)
                      .ComBaseCalculoIcms(notaFiscal.TotalBaseCalculoIcms)
                      .ComAliquotaIcms((itemComProduto != null ? HelperObject.To<IPercentualTributado>(itemComProduto.Percentual)?.PercentualIcms : null) ?? 0)
                      .ComIcms(notaFiscal.TotalIcms)
                      .ComIsentas(itemComProduto != null && HelperObject.To<IPercentualNaoTributado>(itemComProduto.Percentual) != null ? item.Total : 0)
                      .ComQuantidadeItens(notaFiscal.Itens.Count())
                      .ComObservacao(notaFiscal.Observacao)
                      .ComTipoFrete(notaFiscal.ModalidadeFrete.Codigo)
                      .ComPlacaVeiculo(notaFiscal.Veiculo == null ? null : notaFiscal.Veiculo.Placa)
                      .ComUfPlacaVeiculo(notaFiscal.Veiculo?.Uf.Sigla ?? string.Empty)
                      .ComCodigoInformacaoComplementar(codigoInformacaoComplementar)
                      .ComBaseCalculoCofinsPisNaoCumulativos((decimal)0.00)
                      .ComCodigoContabil(string.Empty)
                      .ComFatura(notaFiscal.ObterTipoFaturaFortesFiscal())
                      .ComCstb(itemComProduto != null ? itemComProduto.Percentual.SituacaoTributaria.Codigo : 0)
                      .ComCsosn(itemComProduto != null ? itemComProduto.Percentual.SituacaoTributaria.Codigo : 0)
                      .ComSubstituicaoIcms(notaFiscal.TotalSubstituicaoTributaria > 0)
                      .ComSimplesNacional(empresa.RegimeTributario.Codigo != RegimeNormal.CodigoRegimeTributario)
                      .ComSnt(notaFiscal.Itens.OfType<IItemDocumentoAuxiliar>().Select(i => MontarSnt(i, empresa)))
                      .ComFdt(MontarFdt(notaFiscal));
                }));
        }

        /// <summary>
        /// Builds one item line. Product-only fields come from IItemDocumentoFiscalProduto and INSS
        /// fields from IItemDocumentoFiscalServico. An item implementing neither interface gets 0
        /// for those fields.
        /// </summary>
        private Snt MontarSnt(IItemDocumentoAuxiliar item, Emitente empresa)
        {
            // Both casts can succeed on the same item, which then fills the ICMS fields and the
            // INSS fields.
            var itemComProduto = item as IItemDocumentoFiscalProduto;
            var itemComServico = item as IItemDocumentoFiscalServico;


            // The COFINS and PIS CST codes are read directly, so both tax objects must be present
            // on the item. Their bases come from converting to IValorBaseCalculo and become 0 when
            // the conversion yields null. The regime comes from Parametros.FortesFiscal, while
            // SimplesNacional is derived from the company, the same way as for the Ntc.
            return Snt.Criar()
                .ComServico(item.ProdutoServico.CodigoInterno)
                .ComQuantidade(item.Quantidade)
                .ComValorTotal(item.Total)
                .ComCstb(itemComProduto != null ? itemComProduto.Percentual.SituacaoTributaria.Codigo : 0)
                .ComBaseCalculoIcms((itemComProduto != null ? HelperObject.To<IPercentualTributado>(itemComProduto.Percentual)?.ValorBaseCalculo : null) ?? 0)
                .ComCstCofins(item.COFINS.CstPISCOFINS.Codigo)
                .ComBaseCalculoCofins(HelperObject.To<IValorBaseCalculo>(item.COFINS)?.ValorBaseCalculo ?? 0)
                .ComCstPis(item.PIS.CstPISCOFINS.Codigo)
                .ComBaseCalculoPis(HelperObject.To<IValorBaseCalculo>(item.PIS)?.ValorBaseCalculo ?? 0)
                .ComCstCreditoCofinsPis(0)
                .ComBaseCalculoCofinsPisNaoCumulativos((decimal)0.00)
                .ComCodigoContabil(string.Empty)
                .ComCsosn(itemComProduto != null ? itemComProduto.Percentual.SituacaoTributaria.Codigo : 0)
                .ComBaseCalculoInss(itemComServico != null ? itemComServico.ValorParaCalculoBaseImposto : 0)
                .ComAliquotaInss(itemComServico != null ? itemComServico.ISS.AliquotaInss : 0)
                .ComInssRetido(itemComServico != null ? itemComServico.InssRetido : 0)
                .ComInssRetidoSubcontratados((decimal)0.00)
                .ComInssServicoPrestadoSeguradoEspecial15Anos((decimal)0.00)
                .ComAliquotaServicoPrestadoSeguradoEspecial15Anos((decimal)0.00)
                .ComValorAdicionalServicoPrestadoSeguradoEspecial15Anos((decimal)0.00)
                .ComInssServicoPrestadoSeguradoEspecial20Anos((decimal)0.00)
                .ComAliquotaServicoPrestadoSeguradoEspecial20Anos((decimal)0.00)
                .ComValorAdicionalServicoPrestadoSeguradoEspecial20Anos((decimal)0.00)
                .ComInssServicoPrestadoSeguradoEspecial25Anos((decimal)0.00)
                .ComAliquotaServicoPrestadoSeguradoEspecial25Anos((decimal)0.00)
                .ComValorAdicionalServicoPrestadoSeguradoEspecial25Anos((decimal)0.00)
                .ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial((decimal)0.00)
                .ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial((decimal)0.00)
                .ComCodigoAjusteFiscal(string.Empty)
                .ComRegimeTributario(Parametros.FortesFiscal.RegimeTributario)
                .ComSimplesNacional(empresa.RegimeTributario.Codigo != RegimeNormal.CodigoRegimeTributario);
        }

        /// <summary>
        /// Builds the invoice block from the note's number and total. It holds one Tdt per
        /// installment in notaFiscal.Pagamento.Parcelas. Each Tdt's Bdt entries are the payments in
        /// Pagamentos whose Id equals that installment's Id. For example, an installment with Id 5
        /// and two payments with Id 5 gets two Bdt entries, and an installment with no matching
        /// payment gets none.
        /// </summary>
        private Fdt MontarFdt(NotaFiscalCompra notaFiscal)
        {

            return Fdt.Criar()
              .ComNumeroFatura(notaFiscal.Numero)
              .ComValorFatura(notaFiscal.Total)
              .ComTdt(
                notaFiscal.Pagamento.Parcelas.Select(parcela => Tdt.Criar()
                    .ComTitulo(parcela.ObterTituloFortes())
                    .ComDataVencimento(parcela.Vencimento)
                    .ComValorTitulo(parcela.Valor)
                    .ComBdt(Pagamentos.Where(x => x.Id.Equals(parcela.Id)).Select(pagamento =>
                               Bdt.Criar()
                                   .ComDataBaixa(pagamento.DataQuitacao)
                                   .ComValorBaixa(pagamento.ValorQuitacao)
                                   .ComValorJuros(pagamento.Acrescimo)
                                   .ComValorDesconto(pagamento.Desconto)
                                   .ComValorTotal(pagamento.ValorTotal)))));
        }
    }
}
