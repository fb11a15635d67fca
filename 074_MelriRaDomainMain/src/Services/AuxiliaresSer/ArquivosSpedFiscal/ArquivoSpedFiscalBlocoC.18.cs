/*
 * Builds the SPED Fiscal block C records for the configured period and company. C100 records come
 * from fiscal notes and carry C110, C120 and C170 children; C400 records come from ECFs and carry
 * C490 rows taken from the R03 totals that share the R02 CRZ; C500 records come from purchase
 * notes and carry C510 item rows; C460 records come from coupon views and carry C465 and grouped
 * C470 rows. Each builder follows the same steps: fill the header from the document totals, run
 * the record's Cond* adjustments by UF and then by model, and attach the child records. The
 * builders share the parametros object, and the C460 builder overwrites its Fisica and Juridica
 * fields for every coupon.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.Comum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Views;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco9;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using System;
using System.Collections.Generic;
using System.Linq;
using LeiauteFiscal = MelriRa.Infrastructure.Crosscutting.Enum.LeiauteFiscal;
using StatusDocumentoFiscal = MelriRa.Infrastructure.Crosscutting.Enum.StatusDocumentoFiscal;
using Tributacao = MelriRa.Infrastructure.Crosscutting.Enum.Tributacao;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal {
    public partial class ArquivoSpedFiscalBlocoC {
        /// <summary>
        /// Returns one C100 per note returned by NotasFiscais for the fiscal period, the note
        /// company and the company, with its child records already attached.
        /// </summary>
        public static List<IRegistroC100> RegistrosC100(ArquivoSpedFiscalBlocoC spedFiscal) {

            // The sort key is built from emission date, series, model, number and layout. Each
            // note is then mapped to a record inside the Select, and ToList runs all the mappings
            // immediately.
            return spedFiscal.spedFiscalInventario.NotasFiscais(spedFiscal.spedFiscal.parametros.ObterPeriodoFiscal(), spedFiscal.spedFiscal.parametros.ObterEmpresaNota(), spedFiscal.spedFiscal.parametros.Empresa).OrderBy(x => new { x.DataEmissao, x.Serie, x.Model, x.Numero, x.LeiauteFiscal }).Select(notaFiscal => {
                ParametrosArquivoSpedFiscal parAux = spedFiscal.spedFiscal.parametros;
                // IND_OPER and IND_EMIT are opposite tests of one comparison. When the company
                // code equals the emitter code, the note is recorded as IND_OPER "1" and IND_EMIT
                // "0"; for any other emitter they are "0" and "1". COD_SIT is 0 unless the note is
                // cancelled. A cancelled note gets 4 when the parameters' FinalidadeNfe (not the
                // note's) is Ajuste, and 2 otherwise. IND_ST is "0" only for a SimplesNacional
                // regime.
                IRegistroC100 registroC100 = new IRegistroC100 {
                    TIPO = "1",
                    CNPJ_CPF = spedFiscal.spedFiscal.parametros.Empresa.Cnpj,
                    IND_ST = spedFiscal.spedFiscal.parametros.Empresa.RegimeTributario is SimplesNacional ? "0" : "1",
                    IND_OPER = spedFiscal.spedFiscal.parametros.Empresa.Codigo == notaFiscal.Emitente.Codigo ? "1" : "0",
                    IND_EMIT = spedFiscal.spedFiscal.parametros.Empresa.Codigo == notaFiscal.Emitente.Codigo ? "0" : "1",
                    DT_E_S = notaFiscal.DataEmissao,
                    VL_BC_ICMS = notaFiscal.Totalizadores.Basicos.BaseIcms,
                    VL_ICMS = notaFiscal.Totalizadores.Basicos.ValorIcms,
                    VL_BC_ICMS_ST = notaFiscal.Totalizadores.Basicos.BaseIcmsSubstituicaoTributaria,
                    VL_ICMS_ST = notaFiscal.Totalizadores.Basicos.ValorIcmsSubstituicaoTributaria,
                    VL_DOC = notaFiscal.Totalizadores.Basicos.ValorTotalLiquido,
                    VL_PIS = notaFiscal.Totalizadores.Basicos.ValorPis,
                    VL_COFINS = notaFiscal.Totalizadores.Basicos.ValorCofins,
                    COD_SIT = notaFiscal.StatusDocumento == StatusDocumentoFiscal.Cancelado ? (parAux.FinalidadeNfe == Infrastructure.Crosscutting.Enum.FinalidadeEmissaoNfe.Ajuste ? 4 : 2) : 0,
                    SER = notaFiscal.Serie,
                    NUM_DOC = notaFiscal.Numero.ToString(),
                    CHV_NFE = notaFiscal.ChaveAcesso,
                    VL_DESC = notaFiscal.Totalizadores.Basicos.ValorTotalDescontoLiquido
                };

                // COD_INF is filled from the note's own purpose code only for DFe-layout notes,
                // and only when the configured layout version is strictly above VersaoSped014.
                if (notaFiscal.LeiauteFiscal == LeiauteFiscal.Dfe && parAux.VersaoSpedFiscalCfg.VerificaVersaoGreaterThan(IPreferencias.VersaoSped014)) {
                    registroC100.COD_INF = notaFiscal.FinalidadeEmissaoNfe.Codigo.ToString();
                }

                if (notaFiscal.LeiauteFiscal == LeiauteFiscal.Dfe && parAux.VersaoSpedFiscalCfg.VerificaVersaoGreaterThanOrEqualTo(IPreferencias.VersaoSped015)) {
                    registroC100.CHV_NFE = notaFiscal.ChaveAcesso;
                }

                if (parAux.VersaoSpedFiscalCfg == IPreferencias.VersaoSped017 && notaFiscal.LeiauteFiscal == LeiauteFiscal.Dfe) {
                    registroC100.CHV_NFE = notaFiscal.ChaveAcesso;
                }

                // The UF-based adjustments run first and the COD_MOD-based ones after them. All of
                // them run after every header field above is set and before any child record is
                // attached, so they see the final header values.
                registroC100.CondRegistroC100Intervalo(spedFiscal.spedFiscal.parametros.Empresa.CodigoUf);
                registroC100.CondRegistroC100CodInf(spedFiscal.spedFiscal.parametros.Empresa.CodigoUf);
                registroC100.CondVL_PIS(spedFiscal.spedFiscal.parametros.Empresa.CodigoUf);
                registroC100.CondCOD_SIT(spedFiscal.spedFiscal.parametros.Empresa.CodigoUf);
                registroC100.CondSER(spedFiscal.spedFiscal.parametros.Empresa.CodigoUf);
                registroC100.CondVL_FRT(spedFiscal.spedFiscal.parametros.Empresa.CodigoUf);
                registroC100.CondCOD_SIT(registroC100.COD_MOD);
                registroC100.CondCOD_PART(registroC100.COD_MOD);
                registroC100.CondCOD_INF(registroC100.COD_MOD);
                registroC100.CondCOD_SIT(registroC100.COD_MOD);
                registroC100.CondSUB(registroC100.COD_MOD);
                registroC100.CondVL_OC(registroC100.COD_MOD);
                registroC100.CondCHV(registroC100.COD_MOD);
                registroC100.CondVL_DESC(registroC100.COD_MOD);

                // A C110 for the linked note is attached only when all three hold: the model is
                // NFe, COD_SIT is nonzero after the adjustments above, and the company's UF is not
                // MG.
                if (notaFiscal.Model == ModelosFiscais.Nfe && registroC100.COD_SIT != 0 && spedFiscal.spedFiscal.parametros.Empresa.CodigoUf != IPreferencias.CodigoMg) {
                    registroC100.Add(spedFiscal.spedFiscal.spedFiscalInventario.RegistroC110(spedFiscal.spedFiscal.parametros, notaFiscal.NotaFiscalVinculada));
                }

                // Every C100 receives the C120 built from the note, whatever its model or status.
                registroC100.Add(spedFiscal.spedFiscal.spedFiscalInventario.RegistroC120(spedFiscal.spedFiscal.parametros, notaFiscal));

                // Adicionar may return null, and then ?. skips the loop, so the C100 gets no C170
                // children. Otherwise each returned item becomes a C170 through RegistroC170.
                spedFiscal.spedFiscal.spedFiscalInventario.DasNotasFiscaisSpedFiscal.Adicionar(notaFiscal)?.ForEach(item => {
                    registroC100.Add(RegistroC170(spedFiscal, notaFiscal, item));
                });
                return registroC100;
            }).ToList();
        }

        /// <summary>
        /// Returns one C400 per ECF in the period, each carrying the C490 rows built from that
        /// ECF's R03 totals.
        /// </summary>
        public static List<IRegistroC400> RegistrosC400(ArquivoSpedFiscalBlocoC spedFiscal) {

            // ECFs are ordered by a key made of model, fabrication number and cash register
            // number.
            return spedFiscal.spedFiscalInventario.Ecfs(spedFiscal.spedFiscal.parametros.ObterPeriodoFiscal(), spedFiscal.spedFiscal.parametros.ObterEmpresaNota(), spedFiscal.spedFiscal.parametros.Empresa)
                .OrderBy(x => new { x.Modelo, x.NumeroFabricacaoEcf, x.CaixaEcf })
                .Select(ecf => {

                    // COD_MOD and ECF_MOD both take the ECF model.
                    IRegistroC400 registroC400 = new IRegistroC400 {
                        COD_MOD = ecf.Modelo,
                        ECF_MOD = ecf.Modelo,
                        ECF_FAB = ecf.NumeroFabricacaoEcf,
                        ECF_CX = ecf.CaixaEcf
                    };

                    // The R02 fetched here supplies the CRZ used to filter the R03 rows below, and
                    // the gross sale used as every row's ICMS base.
                    IRegistroR02 registroR02 = spedFiscal.spedFiscalInventario.ObterRegistroR02(spedFiscal.spedFiscal.parametros, ecf);

                    // Only R03 rows from the same fabrication number and the same CRZ as the R02
                    // become C490 rows. Rows from other reductions or other machines are dropped.
                    registroC400.Add(spedFiscal.spedFiscalInventario.ObterRegistrosC490(spedFiscal.spedFiscal.parametros, ecf)
                        .Where(r => r.NumeroDeFabricacao == ecf.NumeroFabricacaoEcf && r.CRZ == registroR02.CRZ)
                        .Select(registroR03 => {

                        IRegistroC490 registroC490 = new IRegistroC490();
                        registroC490.CST_ICMS = registroR03.TIPO;
                        registroC490.CFOP = registroR03.TOT_PARC.NoCfopDfopRiddle();
                        registroC490.ALIQ_ICMS = registroR03.ALIQUOTA;

                        // COD_OBS always starts as "0000", and nothing below assigns it again. The
                        // tests on it further down therefore compare against this fixed value.
                        registroC490.COD_OBS = "0000";
                        if (registroR03.TIPO == 2) {
                            registroC490.CST_ICMS += IPreferencias.CodigoIsentaECF;
                        }
                        if (registroR03.TIPO == 3) {
                            registroC490.CST_ICMS += IPreferencias.CodigoNaoTributadaECF;
                        }

                        registroC490.VL_OPER = registroR03.TOT_DIA;

                        // The base is the R02 gross sale for every row, not the row's own day
                        // total, except for a TOT_PARC of "CAN", which gives 0. Worked example: a
                        // gross sale of 1000 at ALIQ_ICMS 18 gives VL_BC_ICMS 1000 and VL_ICMS
                        // 180.
                        registroC490.VL_BC_ICMS = registroR03.TOT_PARC != "CAN" ? registroR02.VENDA_BRUTA : 0;
                        registroC490.VL_ICMS = registroC490.VL_BC_ICMS * registroC490.ALIQ_ICMS / 100;

                        // When COD_OBS matches any of the four preference codes, both base and tax
                        // are zeroed. This runs before the CST switches, so those switches can
                        // still recompute VL_ICMS from the zeroed base, which gives 0.
                        if (registroC490.COD_OBS == IPreferencias.CodigoExportacao || registroC490.COD_OBS == IPreferencias.CodigoImune || registroC490.COD_OBS == IPreferencias.CodigoContrapartida || registroC490.COD_OBS == IPreferencias.CodigoExportacaoECF) {
                            registroC490.VL_BC_ICMS = 0;
                            registroC490.VL_ICMS = 0;
                        }
                        //BC ICMS
                        switch (registroC490.CST_ICMS) {
                            // Each CST listed in this case zeroes VL_ICMS but keeps the base.
                            case IPreferencias.ReferenciaETicketNfce100BaseCalcIcms:
                            case IPreferencias.ReferenciaETicketNfce020BaseCalcIcms:
                            case IPreferencias.ReferenciaETicketNfce060BaseCalcIcms:
                            case IPreferencias.ReferenciaETicketNfce070BaseCalcIcms:
                                registroC490.VL_ICMS = 0;
                                break;
                        }

                        //ICMS
                        switch (registroC490.CST_ICMS) {
                            // This switch runs after the previous one, so for a CST that matches a
                            // case here, the result set here is the one that stays.
                            case IPreferencias.ReferenciaETicketNfce020ValIcms:
                            case IPreferencias.ReferenciaETicketNfce040ValIcms:
                            case IPreferencias.ReferenciaETicketNfce041ValIcms:
                            case IPreferencias.ReferenciaETicketNfce050ValIcms:
                            case IPreferencias.ReferenciaETicketNfce100ValIcms:
                                registroC490.VL_ICMS = 0;
                                break;
                            // These CSTs recompute the tax from the final base. For example, a
                            // base of 1000 at ALIQ_ICMS 7 gives 70.
                            case IPreferencias.ReferenciaETicketNfce000ValIcms:
                            case IPreferencias.ReferenciaETicketNfce010ValIcms:
                            case IPreferencias.ReferenciaETicketNfce070ValIcms:
                                registroC490.VL_ICMS = registroC490.VL_BC_ICMS * (registroC490.ALIQ_ICMS / 100);
                                break;
                        }

                        // VL_RED_BC is reset for every row and takes the day total only when
                        // COD_OBS equals the exempt ECF code.
                        registroC490.VL_RED_BC = 0;
                        if (registroC490.COD_OBS == IPreferencias.CodigoIsentaECF) {
                            registroC490.VL_RED_BC = registroR03.TOT_DIA;
                        }

                        return registroC490;

                    }));

                    return registroC400;
                }).ToList();
        }

        /// <summary>
        /// Returns one C500 per purchase note in the period, each with a C510 for every item that
        /// Adicionar returns.
        /// </summary>
        public static List<IRegistroC500> RegistrosC500(ArquivoSpedFiscalBlocoC spedFiscal) {

            return spedFiscal.spedFiscalInventario.NotasFiscaisCompras(spedFiscal.spedFiscal.parametros.ObterPeriodoFiscal(), spedFiscal.spedFiscal.parametros.ObterEmpresaNota(), spedFiscal.spedFiscal.parametros.Empresa).OrderBy(x => new { x.DataEmissao, x.Serie, x.Model, x.Numero, x.LeiauteFiscal })
                .Select(compra => {
                    ParametrosArquivoSpedFiscal parAux = spedFiscal.spedFiscal.parametros;
                    // Purchases are always recorded as IND_OPER "0" and IND_EMIT "1". COD_SIT uses
                    // the same cancelled/Ajuste rule as C100: 4 or 2 when cancelled, 0 otherwise.
                    IRegistroC500 registroC500 = new IRegistroC500 {
                        TIPO = "1",
                        CNPJ_CPF = spedFiscal.spedFiscal.parametros.Empresa.Cnpj,
                        IND_ST = spedFiscal.spedFiscal.parametros.Empresa.RegimeTributario is SimplesNacional ? "0" : "1",
                        IND_OPER = "0",
                        IND_EMIT = "1",
                        DT_E_S = compra.DataEmissao,
                        VL_BC_ICMS = compra.Totalizadores.Basicos.BaseIcms,
                        VL_ICMS = compra.Totalizadores.Basicos.ValorIcms,
                        VL_BC_ICMS_ST = compra.Totalizadores.Basicos.BaseIcmsSubstituicaoTributaria,
                        VL_ICMS_ST = compra.Totalizadores.Basicos.ValorIcmsSubstituicaoTributaria,
                        VL_DOC = compra.Totalizadores.Basicos.ValorTotalLiquido,
                        VL_PIS = compra.Totalizadores.Basicos.ValorPis,
                        VL_COFINS = compra.Totalizadores.Basicos.ValorCofins,
                        COD_SIT = compra.StatusDocumento == StatusDocumentoFiscal.Cancelado ? (parAux.FinalidadeNfe == Infrastructure.Crosscutting.Enum.FinalidadeEmissaoNfe.Ajuste ? 4 : 2) : 0,
                        SER = compra.Serie,
                        NUM_DOC = compra.Numero.ToString(),
                        CHV_NFE = compra.ChaveAcesso,
                        VL_DESC = compra.Totalizadores.Basicos.ValorTotalDescontoLiquido,
                        SUB = compra.SubSerie
                    };

                    // As in C100, the UF adjustments run before the model adjustments, and all of
                    // them run before the version-dependent fields below are set. Those later
                    // fields can therefore replace what the adjustments left.
                    registroC500.CondCOD_SIT(spedFiscal.spedFiscal.parametros.Empresa.CodigoUf);
                    registroC500.CondSER(spedFiscal.spedFiscal.parametros.Empresa.CodigoUf);
                    registroC500.CondVL_FRT(spedFiscal.spedFiscal.parametros.Empresa.CodigoUf);
                    registroC500.CondCOD_SIT(registroC500.COD_MOD);
                    registroC500.CondCOD_PART(registroC500.COD_MOD);
                    registroC500.CondCOD_INF(registroC500.COD_MOD);
                    registroC500.CondCOD_SIT(registroC500.COD_MOD);
                    registroC500.CondSUB(registroC500.COD_MOD);
                    registroC500.CondVL_OC(registroC500.COD_MOD);

                    // Unlike C100, this branch does not check the layout but does check for a null
                    // purpose. It sets COD_INF only when the version is strictly above
                    // VersaoSped014.
                    if (spedFiscal.spedFiscal.parametros.VersaoSpedFiscalCfg.VerificaVersaoGreaterThan(IPreferencias.VersaoSped014)) {
                        if (compra.FinalidadeEmissaoNfe != null) {
                            registroC500.COD_INF = compra.FinalidadeEmissaoNfe.Codigo.ToString();
                        }
                    }

                    // CHV_NFE is assigned for every purchase from version 015 onward, with no
                    // layout check.
                    if (spedFiscal.spedFiscal.parametros.VersaoSpedFiscalCfg.VerificaVersaoGreaterThanOrEqualTo(IPreferencias.VersaoSped015)) {
                        registroC500.CHV_NFE = compra.ChaveAcesso;
                    }

                    if (spedFiscal.spedFiscal.parametros.VersaoSpedFiscalCfg == IPreferencias.VersaoSped017 && compra.LeiauteFiscal == LeiauteFiscal.Dfe) {
                        registroC500.CHV_NFE = compra.ChaveAcesso;
                    }

                    // This runs after the version check above, so for an electronic document the
                    // COD_INF returned by CriarRegistro0450 for its tax-authority note replaces
                    // the purpose code.
                    if (compra is DocumentoFiscalEletronico dfe) {
                        registroC500.COD_INF = ArquivoSpedFiscalBloco0.CriarRegistro0450(dfe.ObservacaoInteresseFisco, spedFiscal.spedFiscal);
                    }

                    // A null result from Adicionar leaves the C500 without C510 children.
                    spedFiscal.spedFiscalInventario.DasNotasFiscaisSpedFiscal.Adicionar(compra)?.ForEach(item => {
                        registroC500.Add(RegistroC510(spedFiscal, compra, item));
                    });

                    return registroC500;
                }).ToList();
        }

        /// <summary>
        /// Returns one C460 per coupon view, in the order the view query returns them, since no
        /// sort is applied here.
        /// </summary>
        public static List<IRegistroC460> RegistrosC460(ArquivoSpedFiscalBlocoC spedFiscal) {
            return spedFiscal.spedFiscalInventario.CupomFiscalVendasView(spedFiscal.spedFiscal.parametros.ObterPeriodoFiscal(), spedFiscal.spedFiscal.parametros.ObterEmpresaNota(), spedFiscal.spedFiscal.parametros.Empresa, spedFiscal.spedFiscal.parametros.FonteDados)
                .Select(cupomFiscalView => {
                    ParametrosArquivoSpedFiscal parAux = spedFiscal.spedFiscal.parametros;
                    // COD_SIT is "02" for a cancelled reduction order and "00" otherwise. SER is
                    // set only for DFe-layout coupons. VL_DOC is "0" for an inoperative reduction
                    // order.
                    var registroC460 = new IRegistroC460 {
                        DAT_DOC = cupomFiscalView.DataEmissao,
                        COD_MOD = cupomFiscalView.Modelo,
                        COD_SIT = cupomFiscalView.OrdemReducao == Infrastructure.Crosscutting.Enum.OrdemReducao.Cancelada ? "02" : "00",
                        SER = cupomFiscalView.LeiauteFiscal == LeiauteFiscal.Dfe ? IPreferencias.ModSerieNfe65 : string.Empty,
                        NUM_DOC = cupomFiscalView.Coo,
                        VL_DOC = cupomFiscalView.OrdemReducao == Infrastructure.Crosscutting.Enum.OrdemReducao.Inoperante ? "0" : cupomFiscalView.ValorTotalLiquido
                    };

                    // COD_PART gets the default "0" only when there is no Movimento, the client
                    // code reads "1" and COD_PART is still empty. An existing value is kept.
                    if (spedFiscal.spedFiscal.parametros.Movimento == null && cupomFiscalView.ClienteCodigo.ToString() == "1") {
                        registroC460.COD_PART = string.IsNullOrEmpty(registroC460.COD_PART) ? "0" : registroC460.COD_PART;
                    }

                    // Cancelled and inoperative coupons report PIS and COFINS as "0" before the
                    // adjustments below run.
                    if (cupomFiscalView.OrdemReducao == Infrastructure.Crosscutting.Enum.OrdemReducao.Cancelada || cupomFiscalView.OrdemReducao == Infrastructure.Crosscutting.Enum.OrdemReducao.Inoperante) {
                        registroC460.VL_PIS = "0";
                        registroC460.VL_COFINS = "0";
                    }

                    // These three adjustments run before the participant lookup and before the
                    // children are attached. The remaining adjustments run only after C465 and
                    // C470 are added.
                    registroC460.CondSER(spedFiscal.spedFiscal.parametros.Empresa.CodigoUf);
                    registroC460.CondSUB(registroC460.COD_MOD);
                    registroC460.CondCOD_CTA(registroC460.COD_MOD);

                    // parAux is the shared parameters object, so the previous coupon's customer
                    // must be cleared here. Without this reset, a coupon with no customer would
                    // inherit the previous coupon's CPF.
                    parAux.Fisica = null;
                    if (cupomFiscalView.DocumentoFiscalVinculadoSpedFiscal != null) {
                        if (parAux.Movimento == null) {
                            // With no Movimento, the customer is read from MongoDB by the view's
                            // client code. The session is disposed when this block ends.
                            using (var session = parAux.UnitOfWork?.MongoDB) {
                                parAux.Fisica = session.Repository<PessoaFisica>().GetById(cupomFiscalView.ClienteCodigo);
                            }
                        } else {
                            parAux.Fisica = parAux.Movimento.CupomFiscal65?.Cliente?.Fisica;
                        }
                    }

                    // When neither the linked-document path nor the Movimento gave a person, the
                    // view's own natural-person customer is used.
                    if (parAux.Fisica == null) {
                        parAux.Fisica = cupomFiscalView.ClienteFisica;
                    }

                    // CPF_CNPJ is set from the person's history current at the start of the
                    // period. HistoricoAtual only invokes this callback if it finds an entry.
                    parAux.Fisica?.HistoricoAtual(parAux.Periodo.DataInicial, x => {
                        registroC460.CPF_CNPJ = x.Cpf;
                    });

                    // The legal-entity lookup follows the same path as the natural-person lookup
                    // above. It runs second, so if both lookups give a history, the CNPJ replaces
                    // the CPF.
                    parAux.Juridica = null;
                    if (cupomFiscalView.DocumentoFiscalVinculadoSpedFiscal != null) {
                        if (parAux.Movimento == null) {
                            using (var session = parAux.UnitOfWork?.MongoDB) {
                                parAux.Juridica = session.Repository<PessoaJuridica>().GetById(cupomFiscalView.ClienteCodigo);
                            }
                        } else {
                            parAux.Juridica = parAux.Movimento.CupomFiscal65?.Cliente?.Juridica;
                        }
                    }

                    if (parAux.Juridica == null) {
                        parAux.Juridica = cupomFiscalView.ClienteJuridica;
                    }

                    // The CNPJ is taken from the legal-entity history current at the start of the
                    // period, as with the CPF above.
                    parAux.Juridica?.HistoricoAtual(parAux.Periodo.DataInicial, x => {
                        registroC460.CPF_CNPJ = x.Cnpj;
                    });

                    // Every access key listed on the coupon produces its own C465 child.
                    var cupomFiscal = cupomFiscalView.CupomFiscal;
                    var lanc = cupomFiscal.ChavesAcessoRelatorios.ToList();

                    foreach (var cf in lanc) {
                        registroC460.Add(spedFiscal.spedFiscalInventario.RegistroC465(cf));
                    }

                    // All of the view's items go to RegistroC470, which filters out cancelled
                    // items and collapses the rest into one row per tax group.
                    registroC460.Add(RegistroC470(spedFiscal, registroC460, cupomFiscalView.Itens));

                    // These adjustments run last, after the C465 and C470 children are attached.
                    // The interval adjustment for the company UF runs at the very end.
                    registroC460.CondDAT_DOC(registroC460.COD_MOD);

                    registroC460.CondCOD_PART(registroC460.COD_MOD);
                    registroC460.CondVL_PIS(spedFiscal.spedFiscal.parametros.Empresa.CodigoUf);
                    registroC460.CondVL_BC_PIS_COFINS(registroC460.COD_MOD);
                    registroC460.CondALIQ_PIS_QUANT(registroC460.COD_MOD);
                    registroC460.CondVL_PIS_QUANT(registroC460.COD_MOD);
                    registroC460.CondCOD_ITEM(registroC460.COD_MOD);
                    registroC460.CondVL_OPR(registroC460.COD_MOD);
                    registroC460.CondVL_ICMS(registroC460.COD_MOD);
                    registroC460.CondRegistroC460Intervalo(spedFiscal.spedFiscal.parametros.Empresa.CodigoUf);

                    return registroC460;
                }).ToList();
        }

        /// <summary>
        /// Builds the C470 rows for one coupon, with at most one row per combination of CST, CFOP
        /// and ECF rate.
        /// </summary>
        public static List<IRegistroC470> RegistroC470(ArquivoSpedFiscalBlocoC spedFiscal, IRegistroC460 registroC460, IEnumerable<IItemDocumentoFiscal> itens) {
            ParametrosArquivoSpedFiscal parAux = spedFiscal.spedFiscal.parametros;
            // This is null when the company is not an Emitente. The 900/90 fallback in the
            // grouping key then yields 90.
            var regimeTributarioEmitente = (parAux.Empresa as Emitente)?.RegimeTributario;
            var registrosC470 = new List<IRegistroC470>();
            // The key is CST, CFOP code and rate. For coupon items, CST comes from
            // ObterCstIcmsEcfParaSpedFiscal and the rate from AliquotaEcf. For other items, CST is
            // 900 under any Simples regime and 90 otherwise, and the rate is 0. Only the first
            // item of each group yields a row, with that item's own quantity and values. For
            // example, two items with CFOP 5102 at rate 18 give one row, and a third item at rate
            // 12 gives a second row.
            itens.Where(x => !x.Cancelado).GroupBy(item => Tuple.Create(
                item is ItemDocumentoFiscalSaidaProdutoCupomFiscal cupom
                    ? cupom.ObterCstIcmsEcfParaSpedFiscal((parAux.Empresa as Emitente).RegimeTributario)
                    : (regimeTributarioEmitente is SimplesNacional || regimeTributarioEmitente is SimplesNacionalMei || regimeTributarioEmitente is SimplesNacionalMe ? 900 : 90),
                item.OperacaoFiscal.Cfop.Codigo,
                item is ItemDocumentoFiscalSaidaProdutoCupomFiscal cupomAliquota ? cupomAliquota.AliquotaEcf : decimal.Zero))
                .Select(x => x.First()).ToList().ForEach(item => {
                // COD_MOD is taken from the record that CriarRegistro0462 builds for the item's
                // model.
                IRegistroC470 registroC470 = new IRegistroC470 {
                    COD_ITEM = item.Codigo.ToString(),
                    QTD = item.Quantidade,
                    VL_ITEM = item.ValorTotalBruto,
                    VL_DESC = item.ValorTotalDesconto,
                    VL_PIS = item.ValorPis,
                    VL_COFINS = item.ValorCofins,
                    COD_MOD = ArquivoSpedFiscalBloco0.CriarRegistro0462(item.ModFis, spedFiscal.spedFiscal).COD_MOD,
                    COD_AJ = item.Aj,
                    CST_IPI = item.CstIpi,
                    ALIQ_IPI = item.AliquotaIpi,
                    ALIQ_ISS = item.AliquotaIss,
                    ALIQ_PIS = item.AliquotaPis,
                    ALIQ_COFINS = item.AliquotaCofins,
                    VL_ISS = item.ValorIss
                };

                // The tax-type argument is the SiglaPaf description of the item's Tributacao. The
                // company argument is null when the company is not a Model.Empresa.
                registroC470.CondAliquotaAtribuicao(
                    HelperEnum.RetornarDescricaoPeloValor<Infrastructure.Crosscutting.Attribute.SiglaPafAttribute>(item.Tributacao),
                    parAux.Empresa as Infrastructure.Crosscutting.Model.Empresa,
                    (item.PisCofinsSt, item.CstIcmsEcf, item.Tolerancia, item.CstIcmsEcf));

                // This runs after CondAliquotaAtribuicao, so for coupon products the CST and rate
                // set here replace whatever that adjustment assigned.
                if (item is ItemDocumentoFiscalSaidaProdutoCupomFiscal produto) {
                    registroC470.CST_ICMS = produto.ObterCstIcmsEcfParaSpedFiscal((parAux.Empresa as Emitente).RegimeTributario);
                    registroC470.ALIQ_ICMS = produto.AliquotaEcf;
                } else if (item is IItemDocumentoFiscalServico) {
                    // Service items get CST 900 under a Simples regime, 90 otherwise, and rate 0.
                    // If the company is not an Emitente, the values left by the adjustment stay.
                    if (parAux.Empresa is Emitente empresa) {
                        if (empresa.RegimeTributario is SimplesNacional ||
                            empresa.RegimeTributario is SimplesNacionalMei ||
                            empresa.RegimeTributario is SimplesNacionalMe) {
                            registroC470.CST_ICMS = 900;
                        } else {
                            registroC470.CST_ICMS = 90;
                        }
                        registroC470.ALIQ_ICMS = 0;
                    }
                }

                registrosC470.Add(registroC470);
            });
            return registrosC470;
        }

        /// <summary>
        /// Builds one C510 row for a purchase item. Its CST, IND_REC and reduced-ICMS fields depend
        /// on the item's Tributacao, on the configured version and on the entry item that can be
        /// found for it.
        /// </summary>
        public static List<IRegistroC510> RegistroC510(ArquivoSpedFiscalBlocoC spedFiscal, NotaFiscalCompra notaFiscalCompra, IItemDocumentoFiscal item) {
            // IND_REC starts as "0". The two switches below may change it.
            var registroC510 = new IRegistroC510 {
                NUM_ITEM = spedFiscal.spedFiscalInventario.NotaFiscalItemEntrada.BuscarSeqItem(item, spedFiscal.spedFiscal.parametros),
                COD_ITEM = item.Codigo.ToString(),
                QTD = item.Quantidade,
                VL_ITEM = item.ValorTotalBruto,
                VL_DESC = item.ValorTotalDesconto,
                VL_PIS = item.ValorPis,
                VL_COFINS = item.ValorCofins,

                CST_IPI = item.CstIpi,
                ALIQ_IPI = item.AliquotaIpi,
                ALIQ_ICMS = item.Aliquota,
                ALIQ_PIS = item.AliquotaPis,
                ALIQ_COFINS = item.AliquotaCofins,
                IND_REC = "0",
                COD_PART = notaFiscalCompra.Emitente.Codigo.ToString()
            };

            // The result is true when the configured version string compares at or after
            // VersaoSped005 under string.Compare. In that case two-digit CST codes are used;
            // otherwise three-digit ones.
            var antigo = string.Compare(spedFiscal.spedFiscal.parametros.VersaoSpedFiscalCfg, IPreferencias.VersaoSped005) >= 0;

            // For example, FF gives 60 when the flag is true and 500 when it is false. F and any
            // unlisted tax type take the same values as FF, and T gives 0 either way.
            switch (item.Tributacao) {
                case Tributacao.FF:
                    registroC510.CST_ICMS = antigo ? 60 : 500;
                    break;
                case Tributacao.I:
                    registroC510.CST_ICMS = antigo ? 40 : 400;
                    break;
                case Tributacao.N:
                    registroC510.CST_ICMS = antigo ? 41 : 410;
                    break;
                case Tributacao.T:
                    registroC510.CST_ICMS = antigo ? 0 : 000;
                    registroC510.IND_REC = "1";
                    break;
                case Tributacao.RR:
                    registroC510.CST_ICMS = antigo ? 30 : 300;
                    break;
                case Tributacao.F:
                default:
                    registroC510.CST_ICMS = antigo ? 60 : 500;
                    break;
            }

            // This second pass decides IND_REC. I, RR, FF and N get "1", F gets an empty string,
            // and any other type keeps the initial "0".
            switch (item.Tributacao) {
                case Tributacao.I:
                case Tributacao.RR:
                case Tributacao.FF:
                case Tributacao.N:
                    registroC510.IND_REC = "1";
                    break;
                // T is handled again here: its CST is forced to 0, and the "1" set in the first
                // switch becomes "0".
                case Tributacao.T:
                    registroC510.CST_ICMS = 0;
                    registroC510.IND_REC = "0";
                    break;
                case Tributacao.F:
                    registroC510.IND_REC = string.Empty;
                    break;
            }

            // This looks for an output item whose related entry id equals this item's id. It then
            // looks for the entry product with that id on the purchase note whose id matches the
            // output's note id.
            ItemNotaFiscalEntradaProduto novoItem = null;
            using (var session = spedFiscal.spedFiscal.parametros.UnitOfWork.MongoDB) {
                var item0 = session.Query<IItemDocumentoFiscalSaidaProduto>().FirstOrDefault(x => x.IdEntradaRelacionada == item.Id);
                if (item0 != null) {
                    novoItem = session.Query<ItemNotaFiscalEntradaProduto>().FirstOrDefault(x => x.NotaFiscalCompra._Id == item0.NotaFiscalSaida._Id && x.Id == item0.IdEntradaRelacionada);
                }
            }

            // When that linked entry exists, the reduction rate is the first reduction entry's
            // rate, or 0 if there is none, and the reduced base is the sum of all entry totals.
            if (novoItem != null) {
                registroC510.CONVERSAO_UNID = novoItem.ConversaoUnidade.FatorProduto.FatorConversao;
                registroC510.ALUIQ_REDUCAO = novoItem.BaseReducaoIcms.Itens.FirstOrDefault()?.Aliquota.Value??0;
                registroC510.VL_BC_REDUCAO = novoItem.BaseReducaoIcms.Itens.Sum(x => x.Total);

                // For example, ALIQ_ICMS 18, a reduction rate of 7 and a base of 500 give
                // ALIQ_ICMS_R 11 and VL_ICMS_R 35. This branch multiplies by the reduction rate,
                // not by ALIQ_ICMS_R.
                registroC510.ALIQ_ICMS_R = registroC510.ALIQ_ICMS - registroC510.ALUIQ_REDUCAO;
                registroC510.VL_ICMS_R = registroC510.VL_BC_REDUCAO * (registroC510.ALUIQ_REDUCAO / 100);
            } else {
                // Without a linked entry, an item whose id is the empty Guid is matched by code,
                // company and period. Any other item is matched by its id.
                if (item.Id == default(Guid)) {
                    ItemNotaFiscalEntradaProduto itemNotaFiscalEntradaProduto = spedFiscal.spedFiscal.spedFiscalInventario.NotaFiscalItemEntrada.BuscarPelosParametros(item.Codigo, spedFiscal.spedFiscal.parametros.ObterEmpresaNota().Codigo, spedFiscal.spedFiscal.parametros.ObterPeriodoFiscal());
                    if (itemNotaFiscalEntradaProduto != null) {
                        registroC510.CONVERSAO_UNID = itemNotaFiscalEntradaProduto.ConversaoUnidade.FatorProduto.FatorConversao;
                        registroC510.ALUIQ_REDUCAO = itemNotaFiscalEntradaProduto.BaseReducaoIcms.Aliquota.Value;
                        // The base is the item's net total times the reduction rate. For example,
                        // a net total of 1000 at a rate of 5 gives 50; with ALIQ_ICMS 18,
                        // ALIQ_ICMS_R is then 13 and VL_ICMS_R is 6.5.
                        registroC510.VL_BC_REDUCAO = item.ValorTotalLiquido * (registroC510.ALUIQ_REDUCAO / 100);

                        if (item.Tributacao == Tributacao.I) registroC510.ALUIQ_REDUCAO = 0;

                        registroC510.ALIQ_ICMS_R = registroC510.ALIQ_ICMS - registroC510.ALUIQ_REDUCAO;
                        registroC510.VL_ICMS_R = registroC510.VL_BC_REDUCAO * (registroC510.ALIQ_ICMS_R / 100);
                    }
                } else {
                    // This branch follows the same calculation as the code-based branch above, but
                    // the entry item is found by the item's id.
                    ItemNotaFiscalEntradaProduto itemNotaFiscalEntradaProduto = spedFiscal.spedFiscal.spedFiscalInventario.NotaFiscalItemEntrada.First(item.Id, spedFiscal.spedFiscal.parametros.ObterEmpresaNota().Codigo, spedFiscal.spedFiscal.parametros.ObterPeriodoFiscal());
                    if (itemNotaFiscalEntradaProduto != null) {
                        registroC510.CONVERSAO_UNID = itemNotaFiscalEntradaProduto.ConversaoUnidade.FatorProduto.FatorConversao;
                        registroC510.ALUIQ_REDUCAO = itemNotaFiscalEntradaProduto.BaseReducaoIcms.Aliquota.Value;
                        registroC510.VL_BC_REDUCAO = item.ValorTotalLiquido * (registroC510.ALUIQ_REDUCAO / 100);

                        if (item.Tributacao == Tributacao.I) registroC510.ALUIQ_REDUCAO = 0;

                        registroC510.ALIQ_ICMS_R = registroC510.ALIQ_ICMS - registroC510.ALUIQ_REDUCAO;
                        registroC510.VL_ICMS_R = registroC510.VL_BC_REDUCAO * (registroC510.ALIQ_ICMS_R / 100);
                    }
                }
            }

            // The match is a normal-status return note with the same access key that has an item
            // with the same sequence number, where both items are taxed as I.
            var dev = spedFiscal.spedFiscalInventario.NotasFiscaisComprasDevolucao.FirstOrDefault(x =>
                x.ChaveAcesso == notaFiscalCompra.ChaveAcesso &&
                x.StatusDocumento == StatusDocumentoFiscal.Normal &&
                x.Itens.Any(i => i.NSeq == item.NSeq && i.Tributacao == item.Tributacao && i.Tributacao == Tributacao.I)
            );
            // The item's full rate replaces the reduced rate only when such a return exists and no
            // linked entry was found above.
            if (dev != null && novoItem == null) registroC510.ALIQ_ICMS_R = item.Aliquota;

            // The first adjustment uses the company's UF; the second uses the UF of the emitter's
            // main address.
            registroC510.CondRegistroC500Intervalo(spedFiscal.spedFiscal.parametros.Empresa.CodigoUf);
            registroC510.CondCustomizacaoRio(notaFiscalCompra.Emitente.EnderecoPrincipal.Municipio.UF.Codigo);

            // For NFe purchases, CondCodCfopZero is called through IsNumeric's callback, so a CFOP
            // code that is not numeric skips it.
            if (notaFiscalCompra.Model == ModelosFiscais.Nfe) {
                item.OperacaoFiscal.Cfop.Codigo.IsNumeric(cfop => {
                    registroC510.CondCodCfopZero(cfop);
                });
            }

            // A cancelled item has its item, discount, PIS and COFINS values zeroed. This happens
            // after the reduction fields were computed from its net total, so those fields keep
            // their values.
            if (item.Cancelado) {
                registroC510.VL_ITEM = 0;
                registroC510.VL_DESC = 0;
                registroC510.VL_PIS = 0;
                registroC510.VL_COFINS = 0;
            }

            // This uses the final CST, after both switches and the T override, so it must stay
            // last.
            registroC510.CondCFOP(registroC510.CST_ICMS);

            return registroC510;
        }
    }
}
