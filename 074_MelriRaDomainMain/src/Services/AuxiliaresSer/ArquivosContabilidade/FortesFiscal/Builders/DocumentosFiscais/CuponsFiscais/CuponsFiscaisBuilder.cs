/*
 * Turns PAF-ECF daily records and coupon documents into one Cfc entry per R02 record for the
 * Fortes Fiscal accounting file. Callers get the shared instance from GetInstance, feed it
 * parameters, fiscal documents, R records and receipts through the chained Com methods, and then
 * call Build. Build matches R03 totalizer records and CupomFiscal documents to each R02 by
 * calendar date and sums them into the Cfc fields. It also hands that day's coupons to the nested
 * coupon, ICMS, ISS and invoice builders. The inputs live in properties of one static instance, so
 * they persist between builds until a Com call replaces them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscais
{
    public class CuponsFiscaisBuilder
    {
        /// <summary>
        /// Created on the first GetInstance call and then shared by every caller. Nothing resets
        /// its properties, so values set by an earlier caller remain until the next Com call
        /// overwrites them.
        /// </summary>
        private static CuponsFiscaisBuilder _instance;

        #region Propriedades

        #region DocumentosFiscais

        /// <summary>
        /// Build uses only the CupomFiscal elements, and the OfType filter drops any other document
        /// type. It must be set before Build, because Build enumerates it.
        /// </summary>
        public virtual IEnumerable<DocumentoFiscal> DocumentosFiscais { get; protected set; }

        #endregion

        #region Registros

        /// <summary>
        /// Holds mixed R records told apart by Tipo. Build reads the ones tagged RegistroR02 and
        /// RegistroR03 and ignores the rest. It must be set before Build.
        /// </summary>
        public virtual IEnumerable<RegistroPafEcf> RegistrosR { get; protected set; }

        #endregion

        #region Parametros

        /// <summary>
        /// Build reads FortesFiscal.CodigoEstabelecimento from it and forwards it to the coupon,
        /// ICMS and ISS builders. Both it and its FortesFiscal must therefore be non-null.
        /// </summary>
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        #endregion

        #region Recebimentos

        /// <summary>
        /// Build does not read it here. It is passed as is to the invoice builder together with
        /// each day's coupons.
        /// </summary>
        public virtual IEnumerable<ParcelaRecebimento> Recebimentos { get; protected set; }
        #endregion
        #endregion

        #region Construtores

        private CuponsFiscaisBuilder() { }

        /// <summary>
        /// Obtem a instancia do objeto.
        /// </summary>
        /// <returns></returns>
        public static CuponsFiscaisBuilder GetInstance()
        {
            // The instance is created once and the same object is returned afterwards, so every
            // Com call changes state that all callers share.
            return _instance ?? (_instance = new CuponsFiscaisBuilder());
        }

        #endregion

        #region Métodos públicos

        /// <summary>
        /// Each Com method stores the reference it receives without validating it. It returns this
        /// so the calls can be chained before Build.
        /// </summary>
        public virtual CuponsFiscaisBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;

            return this;
        }

        public virtual CuponsFiscaisBuilder ComDocumentosFiscais(IEnumerable<DocumentoFiscal> documentosFiscais)
        {
            DocumentosFiscais = documentosFiscais;

            return this;
        }

        public virtual CuponsFiscaisBuilder ComRegistrosR(IEnumerable<RegistroPafEcf> registros)
        {
            RegistrosR = registros;

            return this;
        }
        /// <summary>
        /// Método reponsável por atribuir o valor de recebimentos
        /// </summary>
        /// <param name="recebimentos">coleção de recebimentos a ser atribuido</param>
        /// <returns></returns>
        public virtual CuponsFiscaisBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            Recebimentos = recebimentos;

            return this;
        }
        /// <summary>
        /// Constroi uma nova instancia de IEnumerable<Cfc> que será utilizado na contrução do arquivo.
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<Cfc> Build()
        {
            
            // R02 records are unpacked with Obter and cast to RegistroR02. Any record tagged
            // RegistroR02 that yields another type makes Cast throw InvalidCastException. Days
            // come out in ascending DataDoMovimento order, one Cfc per R02.
            return RegistrosR.Where(x => x.Tipo == "RegistroR02").Select(x => (IRegistro)x.Obter())
                .Cast<RegistroR02>().OrderBy(x => x.DataDoMovimento).Select(r02 =>
                {
                    // This is a deferred query, so it runs again against RegistrosR for each Sum
                    // call below. Matching uses only the date part, so an R03 stamped at any time
                    // of the R02's day belongs to it.
                    var registrosR03 = RegistrosR.Where(x => x.Tipo == "RegistroR03" &&
                        x.DataMovimento.Date == r02.DataDoMovimento.Date)
                        .Select(x => (IRegistro) x.Obter()).Cast<RegistroR03>();

                    // This query is also deferred. The same filtered coupons feed the PIS, COFINS
                    // and CSLL totals and the nested builders, which are themselves shared
                    // instances given new input for every R02. If two R02 records share a date,
                    // both receive the same R03 totals and coupons.
                    var cuponsFiscais = DocumentosFiscais.OfType<CupomFiscal>()
                        .Where(i => i.DataMovimento.Date == r02.DataDoMovimento.Date);

                    // Totals come from R03 accumulated values grouped by TotalizadorParcial.
                    // Prefixes (can, f, a, d) are compared case-insensitively, while the exempt,
                    // non-incidence and ISS totals need an exact match with the Tributacao
                    // description. For example, R03 values 10 under "CanT" and 5 under "canS" give
                    // ComCancelamentos 15. ReceitaTributavelCsl1 sums item TotalLiquido only for
                    // coupons whose TotalCsll is above zero: coupons with TotalCsll 2 and items 30
                    // and 20, plus one with TotalCsll 0 and an item of 40, give 50. The MRE, IRPJ
                    // and second CSL fields are fixed to null or zero.
                    return Cfc.Criar()
                        .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                        .ComData(r02.DataDoMovimento)
                        .ComNumero(r02.NumeroDeOrdemSequencialDeEquipamento)
                        .ComCooReducao(r02.COO)
                        .ComCooInicial(r02.NumeroCooInicial)
                        .ComCooFinal(r02.NumeroCooFinal)
                        .ComContadorReducao(r02.CRZ)
                        .ComNumeroCro(r02.CRO)
                        .ComVendaBruta(r02.VendaBrutaDiaria)
                        .ComCancelamentos(registrosR03.Where(r => r.TotalizadorParcial.ToLower().StartsWith("can")).Sum(x => x.ValorAcumulado))
                        .ComSubstituicao(registrosR03.Where(r => r.TotalizadorParcial.ToLower().StartsWith("f")).Sum(x => x.ValorAcumulado))
                        .ComIsentas(registrosR03.Where(r => r.TotalizadorParcial.Equals(Tributacao.Isento.RetornarDescricao())).Sum(x => x.ValorAcumulado))
                        .ComNaoIncidencia(registrosR03.Where(r => r.TotalizadorParcial.Equals(Tributacao.NaoIncidencia.RetornarDescricao())).Sum(x => x.ValorAcumulado))
                        .ComServicosIss(registrosR03.Where(r => r.TotalizadorParcial.Equals(Tributacao.IssSubstituicaoTributaria.RetornarDescricao())
                                                             || r.TotalizadorParcial.Equals(Tributacao.IssNaoIncidencia.RetornarDescricao())
                                                             || r.TotalizadorParcial.Equals(Tributacao.IssIsento.RetornarDescricao())
                                                             || r.TotalizadorParcial.Equals(Tributacao.IssTributado.RetornarDescricao())).Sum(x => x.ValorAcumulado))
                        .ComAcrescimo(registrosR03.Where(r => r.TotalizadorParcial.ToLower().StartsWith("a")).Sum(x => x.ValorAcumulado))
                        .ComDescontos(registrosR03.Where(r => r.TotalizadorParcial.ToLower().StartsWith("d")).Sum(x => x.ValorAcumulado))
                        .ComMapaResumoEcf(false)
                        .ComAidfMre(null)
                        .ComSerieMre(null)
                        .ComSubserieMre(null)
                        .ComNumeroMre(null)
                        .ComServico(null)
                        .ComReceitaTributavelCofins(cuponsFiscais.Sum(x => x.TotalBaseCalculoCofins))
                        .ComReceitaTributavelPis(cuponsFiscais.Sum(x => x.TotalBaseCalculoPis))
                        .ComReceitaTributavelCsl1(cuponsFiscais.Where(i => i.TotalCsll > 0).Sum(x => x.Itens.Sum(i => i.TotalLiquido)))
                        .ComReceitaTributavelCsl2(0)
                        .ComReceitaTributavelIrpj1(0)
                        .ComReceitaTributavelIrpj2(0)
                        .ComReceitaTributavelIrpj3(0)
                        .ComReceitaTributavelIrpj4(0)
                        .ComObservacao(null)
                        .ComFatura(TipoFatura.Outros)
                        .ComCodigoIndicadorContribuicaoPrevidenciaria(null)
                        .ComTotalizacaoGeral(r02.GtFinal) 
                        .ComCcf(CuponsBuilder.GetInstance().ComCuponsFiscais(cuponsFiscais)
                                             .ComParametros(Parametros)
                                             .Build())
                        .ComPcf(ProdutosBuilder.GetInstance().Build())
                        .ComIcf(IcmsCuponsFiscaisBuilder.GetInstance().ComCuponsFiscais(cuponsFiscais)
                                                        .ComParametros(Parametros)
                                                        .Build())
                        .ComScf(IssCuponsFiscaisBuilder.GetInstance().ComCuponsFiscais(cuponsFiscais)
                                                        .ComParametros(Parametros)
                                                        .Build())
                        .ComPrc(ReceitaPorMunicipioCuponsFiscaisBuilder.GetInstance().Build())
                        .ComOvf(OutrosValoresCuponsFiscaisBuilder.GetInstance().Build())
                        .ComFcf(FaturasCuponsFiscaisBuilder.GetInstance().ComCuponsFiscais(cuponsFiscais).ComRecebimentos(this.Recebimentos).Build())
                        .ComPrp(ProcessosReferenciadosCuponsFiscaisBuilder.GetInstance().Build());
                }).ToListEmptyWhenNull();
        }

        #endregion

    }
}
