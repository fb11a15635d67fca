/*
 * Builds block M of an EFD-Contribuições file from the output fiscal documents among the stored
 * movements, writing PIS and COFINS records into the file object passed to CriarBlocoM. The block
 * opens with M001, then gets the PIS records (M200, M210, M220, M400 with M410 children), then the
 * COFINS records (M600, M610, M620, M800 with M810 children), and closes with M990. Each record
 * method filters the movements to DocumentoFiscal instances that implement IMovimentacaoSaida.
 * Most of them read the incidence indicator from register 0110 in block 0, so block 0 must already
 * hold that register.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public class ArquivoEfdContribuicaoBlocoM
    {
        /// <summary>
        /// Movements given at construction. Every record method enumerates this sequence again,
        /// several of them more than once, so it must give the same items on each pass.
        /// </summary>
        private readonly IEnumerable<Movimentacao> _movimentacoes;

        public ArquivoEfdContribuicaoBlocoM(IEnumerable<Movimentacao> movimentacoes)
        {
            _movimentacoes = movimentacoes;
        }

        /// <summary>
        /// Leaves _movimentacoes null, and every record method runs LINQ over it, so CriarBlocoM
        /// needs an instance made by the other constructor or by Init.
        /// </summary>
        public ArquivoEfdContribuicaoBlocoM()
        {
        }

        /// <summary>
        /// Static shorthand for the constructor that takes the movements.
        /// </summary>
        public static ArquivoEfdContribuicaoBlocoM Init(IEnumerable<Movimentacao> movimentacoes)
        {
            return new ArquivoEfdContribuicaoBlocoM(movimentacoes);
        }

        /// <summary>
        /// Adds the opening and record step first and the closing M990 step after it, so M990
        /// follows every record. Returns this instance so the call can be chained.
        /// </summary>
        public virtual ArquivoEfdContribuicaoBlocoM CriarBlocoM(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            CriarBlocoMSaida(efdContribuicao);
            CriarBlocoMSFinal(efdContribuicao);

            return this;
        }
        
        /// <summary>
        /// M001 is created first because every record method after it reaches through
        /// BlocoM.RegistroM001. The calls run PIS before COFINS, and within each tax the summary
        /// comes first, then the detail, adjustments and per-CST revenue.
        /// </summary>
        private void CriarBlocoMSaida(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            efdContribuicao.Arquivo.Versao.BlocoM.CriarRegistroM001();
            
            CriarRegistroM200(efdContribuicao);
            CriarRegistroM210(efdContribuicao);
            CriarRegistroM220(efdContribuicao);
            CriarRegistroM400(efdContribuicao);
            
            CriarRegistroM600(efdContribuicao);
            CriarRegistroM610(efdContribuicao);
            CriarRegistroM620(efdContribuicao);
            CriarRegistroM800(efdContribuicao);
        }

        /// <summary>
        /// Writes the single M200 PIS summary. The period total is placed in either the
        /// non-cumulative fields or the cumulative fields, depending on the incidence indicator.
        /// </summary>
        private void CriarRegistroM200(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            IndicadorDeIncidenciaTributaria incidenciaTributaria = efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.COD_INC_TRIB;
            
            // Sums TotalPis over every output fiscal document, including those whose PIS is zero.
            decimal totalGeralPis = _movimentacoes.OfType<IMovimentacaoSaida>().OfType<DocumentoFiscal>().Sum(x => x.TotalPis);
            // At most one of the two split totals is nonzero. For example, a total of 100 with
            // Cumulativa gives 0 for non-cumulative and 100 for cumulative. An indicator that is
            // neither value leaves both at 0, while VL_TOT_CONT_REC still receives the full total.
            decimal totalGeralPisCumulativo = incidenciaTributaria == IndicadorDeIncidenciaTributaria.Cumulativa ? totalGeralPis : 0;
            decimal totalGeralPisNaoCumulativo = incidenciaTributaria == IndicadorDeIncidenciaTributaria.NaoCumulativa ? totalGeralPis : 0;
            
            var registroM200 = efdContribuicao.Arquivo.Versao.BlocoM.RegistroM001.CriarRegistroM200();
            registroM200.VL_TOT_CONT_NC_PER = totalGeralPisNaoCumulativo;
            // Credits, withholdings and other deductions are all written as zero, so the due and
            // payable amounts below repeat the period amount unchanged.
            registroM200.VL_TOT_CRED_DESC = decimal.Zero;
            registroM200.VL_TOT_CRED_DESC_ANT = decimal.Zero;
            registroM200.VL_TOT_CONT_NC_DEV = totalGeralPisNaoCumulativo;
            registroM200.VL_RET_NC = decimal.Zero;
            registroM200.VL_OUT_DED_NC = decimal.Zero;
            registroM200.VL_CONT_NC_REC = totalGeralPisNaoCumulativo;
            registroM200.VL_TOT_CONT_CUM_PER = totalGeralPisCumulativo;
            registroM200.VL_RET_CUM = decimal.Zero;
            registroM200.VL_OUT_DED_CUM = decimal.Zero;
            registroM200.VL_CONT_CUM_REC = totalGeralPisCumulativo;
            registroM200.VL_TOT_CONT_REC = totalGeralPis;
            
            efdContribuicao.Arquivo.Versao.BlocoM.RegistroM001.AdicionarRegistroM200(registroM200);
        }
        
        /// <summary>
        /// Writes one M210 PIS detail record that aggregates every output document with positive
        /// PIS.
        /// </summary>
        private void CriarRegistroM210(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            IndicadorDeIncidenciaTributaria incidenciaTributaria = efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.COD_INC_TRIB;
            
            IRegistroM210 registroM210 = efdContribuicao.Arquivo.Versao.BlocoM.RegistroM001.CriarRegistroM210();
            // Only documents with TotalPis above zero count. The query is deferred, so each Sum
            // below runs the filter over the movements again.
            IEnumerable<DocumentoFiscal> documentosFiscais = _movimentacoes.OfType<IMovimentacaoSaida>().OfType<DocumentoFiscal>().Where(x => x.TotalPis > 0);
            
            // 1 only for NaoCumulativa; every other indicator value gives 51.
            registroM210.COD_CONT = incidenciaTributaria == IndicadorDeIncidenciaTributaria.NaoCumulativa ? 1 : 51; 
            registroM210.VL_REC_BRT = documentosFiscais.Sum(x => x.TotalBruto);
            registroM210.VL_BC_CONT = documentosFiscais.Sum(x => x.TotalBaseCalculoPis);
            registroM210.VL_AJUS_ACRES_BC_PIS = decimal.Zero;
            // Equals VL_BC_CONT because the base addition on the line above is zero.
            registroM210.VL_BC_CONT_AJUS = documentosFiscais.Sum(x => x.TotalBaseCalculoPis);
            // 0.65 only for Cumulativa; every other indicator value gives 1.65. This test and the
            // one for COD_CONT compare against different values.
            registroM210.ALIQ_PIS = incidenciaTributaria == IndicadorDeIncidenciaTributaria.Cumulativa ? 0.65m : 1.65m;
            registroM210.QUANT_BC_PIS = decimal.Zero;
            registroM210.VL_CONT_APUR = documentosFiscais.Sum(x => x.TotalPis);
            registroM210.VL_AJUS_ACRES = decimal.Zero;
            registroM210.VL_AJUS_REDUC = decimal.Zero;
            registroM210.VL_CONT_DIFER = decimal.Zero;
            registroM210.VL_CONT_DIFER_ANT = decimal.Zero;
            // Equals VL_CONT_APUR because all adjustments and deferrals above are zero.
            registroM210.VL_CONT_PER = documentosFiscais.Sum(x => x.TotalPis);

            efdContribuicao.Arquivo.Versao.BlocoM.RegistroM001.AdicionarRegistroM210(registroM210);
        }
        
        /// <summary>
        /// Writes M220 PIS adjustment records for each output document, covering its items that
        /// carry an ObservacaoInteresseFisco under PIS CST 6 or 7.
        /// </summary>
        private void CriarRegistroM220(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            IndicadorDeIncidenciaTributaria incidenciaTributaria = efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.COD_INC_TRIB;
            
            // Walks every output document, including those with no qualifying items; those produce
            // no record.
            foreach (DocumentoFiscal documentoFiscal in _movimentacoes.OfType<IMovimentacaoSaida>().OfType<DocumentoFiscal>())
            {
                // Keeps only items that are not cancelled, have a non-empty PIS
                // ObservacaoInteresseFisco and have PIS CST 6 or 7. The first grouping key holds
                // only the CST code, and the second GroupBy uses that same code. Each outer group
                // therefore wraps exactly one inner group, giving at most two M220 records per
                // document, one per code present.
                foreach (var grupoItemNaturezaReceita in documentoFiscal.Itens
                    .OfType<ItemDocumentoFiscal>()
                    .Where(b => 
                        !b.Cancelado && 
                        !HelperString.IsNullOrEmpty(b.PIS.ObservacaoInteresseFisco) &&
                        (b.PIS.CstPISCOFINS.Codigo.Equals(6) || b.PIS.CstPISCOFINS.Codigo.Equals(7)))
                    .GroupBy(item => new
                    {
                        CodigoCSTPIS = item.PIS.CstPISCOFINS.Codigo
                    })
                    .ToList()
                    .GroupBy(x => x.Key.CodigoCSTPIS))
                {
                    IRegistroM220 registroM220 = efdContribuicao.Arquivo.Versao.BlocoM.RegistroM001.CriarRegistroM220();
                    registroM220.IND_AJ = 1;
                    // Applies ten percent of the rate to the group's gross total. For example, a
                    // gross total of 1000 gives 1000 × 0.0065 × 0.1 = 0.65 for Cumulativa, or 1000
                    // × 0.0165 × 0.1 = 1.65 for any other indicator.
                    registroM220.VL_AJ = grupoItemNaturezaReceita.SelectMany(x => x.Select(b => b.TotalBruto)).Sum() * (incidenciaTributaria == IndicadorDeIncidenciaTributaria.Cumulativa ? 0.0065m : 0.0165m) * 0.1m;
                    // IND_AJ, COD_AJ and DESCR_AJ are fixed values. Only VL_AJ, the document
                    // number and the emission date-time vary per record.
                    registroM220.COD_AJ = "11";
                    registroM220.NUM_DOC = documentoFiscal.Numero.ToString();
                    registroM220.DESCR_AJ = "Redução linear de benefícios físcais - LC224/2025";
                    registroM220.DT_REF = documentoFiscal.DataHoraEmissao;
                    
                    efdContribuicao.Arquivo.Versao.BlocoM.RegistroM001.AdicionarRegistroM220(registroM220);
                }
            }
        }
        
        /// <summary>
        /// Writes one M400 per PIS CST code, each with one M410 child per nature of revenue, over
        /// the items of all output documents together.
        /// </summary>
        private void CriarRegistroM400(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            // Keeps items that are not cancelled and whose PIS CST is either non-taxed with a
            // nature of revenue or substitution with a nature of revenue. When building the key,
            // the nature code is read first through the substitution view of item.PIS. If that
            // yields null, it is read from the non-taxed view.
            foreach (var grupoItemNaturezaReceita in _movimentacoes.OfType<IMovimentacaoSaida>()
                .OfType<DocumentoFiscal>()
                .SelectMany(x => x.Itens.OfType<ItemDocumentoFiscal>())
                .Where(b => 
                    !b.Cancelado && 
                    (b.PIS.CstPISCOFINS.IsCSTPISCOFINSNaoTributadoComNaturezaReceita || b.PIS.CstPISCOFINS.IsCSTPISCOFINSSubstituicaoTributariaComNaturezaReceita))
                .GroupBy(item => new
                {
                    CodigoCSTPIS = item.PIS.CstPISCOFINS.Codigo,
                    NaturezaReceita = HelperObject.To<IPISCOFINSSubstituicaoTributariaNaturezaReceita>(item.PIS)?.NaturezaReceita.Codigo ??
                                      HelperObject.To<PISCOFINSNaoTributadoComNaturezaReceitaSaida>(item.PIS).NaturezaReceita.Codigo
                })
                .ToList()
                .GroupBy(x => x.Key.CodigoCSTPIS))
            {
                IRegistroM400 registroM400 = efdContribuicao.Arquivo.Versao.BlocoM.RegistroM001.CriarRegistroM400();
                registroM400.CST_PIS = grupoItemNaturezaReceita.Key;
                // Equals the sum of the VL_REC values of the M410 children. For example, natures
                // with gross totals of 300 and 200 give VL_TOT_REC 500 and two M410 records of 300
                // and 200.
                registroM400.VL_TOT_REC = grupoItemNaturezaReceita.SelectMany(x => x.Select(b => b.TotalBruto)).Sum();
                    
                foreach (var grupo in grupoItemNaturezaReceita)
                {
                    IRegistroM410 registroM410 = registroM400.CriarRegistroM410();
                    // The nature code is converted to text through ToStringOrEmpty.
                    registroM410.NAT_REC = HelperObject.ToStringOrEmpty(grupo.Key.NaturezaReceita);
                    registroM410.VL_REC = grupo.Sum(x => x.TotalBruto);

                    registroM400.AdicionarRegistroM410(registroM410);
                }
                        
                efdContribuicao.Arquivo.Versao.BlocoM.RegistroM001.AdicionarRegistroM400(registroM400);
            }
        }

        /// <summary>
        /// Writes the single M600 COFINS summary the same way M200 does for PIS, but summing
        /// TotalCofins. The total goes to the cumulative or the non-cumulative fields by indicator,
        /// and all credits and deductions are zero.
        /// </summary>
        private void CriarRegistroM600(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            IndicadorDeIncidenciaTributaria incidenciaTributaria = efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.COD_INC_TRIB;
            
            decimal totalGeralCofins = _movimentacoes.OfType<IMovimentacaoSaida>().OfType<DocumentoFiscal>().Sum(x => x.TotalCofins);
            // For example, a COFINS total of 250 with NaoCumulativa gives 0 cumulative and 250
            // non-cumulative. An indicator that is neither value zeroes both splits but keeps 250
            // in VL_TOT_CONT_REC.
            decimal totalGeralCofinsCumulativo = incidenciaTributaria == IndicadorDeIncidenciaTributaria.Cumulativa ? totalGeralCofins : 0;
            decimal totalGeralCofinsNaoCumulativo = incidenciaTributaria == IndicadorDeIncidenciaTributaria.NaoCumulativa ? totalGeralCofins : 0;
            
            var registroM600 = efdContribuicao.Arquivo.Versao.BlocoM.RegistroM001.CriarRegistroM600();
            registroM600.VL_TOT_CONT_NC_PER = totalGeralCofinsNaoCumulativo;
            registroM600.VL_TOT_CRED_DESC = decimal.Zero;
            registroM600.VL_TOT_CRED_DESC_ANT = decimal.Zero;
            registroM600.VL_TOT_CONT_NC_DEV = totalGeralCofinsNaoCumulativo;
            registroM600.VL_RET_NC = decimal.Zero;
            registroM600.VL_OUT_DED_NC = decimal.Zero;
            registroM600.VL_CONT_NC_REC = totalGeralCofinsNaoCumulativo;
            registroM600.VL_TOT_CONT_CUM_PER = totalGeralCofinsCumulativo;
            registroM600.VL_RET_CUM = decimal.Zero;
            registroM600.VL_OUT_DED_CUM = decimal.Zero;
            registroM600.VL_CONT_CUM_REC = totalGeralCofinsCumulativo;
            registroM600.VL_TOT_CONT_REC = totalGeralCofins;
            
            efdContribuicao.Arquivo.Versao.BlocoM.RegistroM001.AdicionarRegistroM600(registroM600);
        }
        
        /// <summary>
        /// Writes one M610 COFINS detail record from documents with positive TotalCofins, mirroring
        /// M210. The fields keep their PIS-named properties as declared on IRegistroM610.
        /// </summary>
        private void CriarRegistroM610(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            IndicadorDeIncidenciaTributaria incidenciaTributaria = efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.COD_INC_TRIB;
            
            IRegistroM610 registroM610 = efdContribuicao.Arquivo.Versao.BlocoM.RegistroM001.CriarRegistroM610();
            IEnumerable<DocumentoFiscal> documentosFiscais = _movimentacoes.OfType<IMovimentacaoSaida>().OfType<DocumentoFiscal>().Where(x => x.TotalCofins > 0);
            
            // 1 only for NaoCumulativa, otherwise 51.
            registroM610.COD_CONT = incidenciaTributaria == IndicadorDeIncidenciaTributaria.NaoCumulativa ? 1 : 51; 
            registroM610.VL_REC_BRT = documentosFiscais.Sum(x => x.TotalBruto);
            registroM610.VL_BC_CONT = documentosFiscais.Sum(x => x.TotalBaseCalculoCofins);
            registroM610.VL_AJUS_ACRES_BC_PIS = decimal.Zero;
            registroM610.VL_BC_CONT_AJUS = documentosFiscais.Sum(x => x.TotalBaseCalculoCofins);
            // 3.0 only for Cumulativa; every other indicator value gives 7.6.
            registroM610.ALIQ_PIS = incidenciaTributaria == IndicadorDeIncidenciaTributaria.Cumulativa ? 3.0m : 7.6m;
            registroM610.QUANT_BC_PIS = decimal.Zero;
            registroM610.VL_CONT_APUR = documentosFiscais.Sum(x => x.TotalCofins);
            registroM610.VL_AJUS_ACRES = decimal.Zero;
            registroM610.VL_AJUS_REDUC = decimal.Zero;
            registroM610.VL_CONT_DIFER = decimal.Zero;
            registroM610.VL_CONT_DIFER_ANT = decimal.Zero;
            registroM610.VL_CONT_PER = documentosFiscais.Sum(x => x.TotalCofins);

            efdContribuicao.Arquivo.Versao.BlocoM.RegistroM001.AdicionarRegistroM610(registroM610);
        }
        
        /// <summary>
        /// Writes M620 COFINS adjustment records for each output document, mirroring M220.
        /// </summary>
        private void CriarRegistroM620(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            IndicadorDeIncidenciaTributaria incidenciaTributaria = efdContribuicao.Arquivo.Versao.Bloco0.Registro0000.Registro0001.Registro0110.COD_INC_TRIB;

            foreach (DocumentoFiscal documentoFiscal in _movimentacoes.OfType<IMovimentacaoSaida>().OfType<DocumentoFiscal>())
            {
                // Items are filtered on their COFINS observation and COFINS CST 6 or 7, but both
                // groupings key on the PIS CST code. So one M620 is written per distinct PIS code
                // among the qualifying items.
                foreach (var grupoItemNaturezaReceita in documentoFiscal.Itens
                    .OfType<ItemDocumentoFiscal>()
                    .Where(b =>
                        !b.Cancelado &&
                        !HelperString.IsNullOrEmpty(b.COFINS.ObservacaoInteresseFisco) &&
                        (b.COFINS.CstPISCOFINS.Codigo.Equals(6) || b.COFINS.CstPISCOFINS.Codigo.Equals(7)))
                    .GroupBy(item => new
                    {
                        CodigoCSTPIS = item.PIS.CstPISCOFINS.Codigo
                    })
                    .ToList()
                    .GroupBy(x => x.Key.CodigoCSTPIS))
                {
                    IRegistroM620 registroM620 = efdContribuicao.Arquivo.Versao.BlocoM.RegistroM001.CriarRegistroM620();
                    registroM620.IND_AJ = 1;
                    // For example, a gross total of 1000 gives 1000 × 0.03 × 0.1 = 3 for
                    // Cumulativa, or 1000 × 0.076 × 0.1 = 7.6 for any other indicator.
                    registroM620.VL_AJ = grupoItemNaturezaReceita.SelectMany(x => x.Select(b => b.TotalBruto)).Sum() * (incidenciaTributaria == IndicadorDeIncidenciaTributaria.Cumulativa ? 0.03m : 0.076m) * 0.1m;
                    registroM620.COD_AJ = "11";
                    registroM620.NUM_DOC = documentoFiscal.Numero.ToString();
                    registroM620.DESCR_AJ = "Redução linear de benefícios físcais - LC224/2025";
                    registroM620.DT_REF = documentoFiscal.DataHoraEmissao;

                    efdContribuicao.Arquivo.Versao.BlocoM.RegistroM001.AdicionarRegistroM620(registroM620);
                }
            }
        }
        
        /// <summary>
        /// Writes one M800 per COFINS CST code with one M810 child per nature of revenue, mirroring
        /// M400. The filter, nature lookup and grouping all use item.COFINS.
        /// </summary>
        private void CriarRegistroM800(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            foreach (var grupoItemNaturezaReceita in _movimentacoes.OfType<IMovimentacaoSaida>()
                .OfType<DocumentoFiscal>()
                .SelectMany(x => x.Itens.OfType<ItemDocumentoFiscal>())
                .Where(b => 
                    !b.Cancelado && 
                    (b.COFINS.CstPISCOFINS.IsCSTPISCOFINSNaoTributadoComNaturezaReceita || b.COFINS.CstPISCOFINS.IsCSTPISCOFINSSubstituicaoTributariaComNaturezaReceita))
                .GroupBy(item => new
                {
                    CodigoCSTPIS = item.COFINS.CstPISCOFINS.Codigo,
                    NaturezaReceita = HelperObject.To<IPISCOFINSSubstituicaoTributariaNaturezaReceita>(item.COFINS)?.NaturezaReceita.Codigo ??
                                      HelperObject.To<PISCOFINSNaoTributadoComNaturezaReceitaSaida>(item.COFINS).NaturezaReceita.Codigo
                })
                .ToList()
                .GroupBy(x => x.Key.CodigoCSTPIS))
            {
                IRegistroM800 registroM800 = efdContribuicao.Arquivo.Versao.BlocoM.RegistroM001.CriarRegistroM800();
                registroM800.CST_COFINS = grupoItemNaturezaReceita.Key;
                // Equals the sum of the VL_REC values of the M810 children added below.
                registroM800.VL_TOT_REC = grupoItemNaturezaReceita.SelectMany(x => x.Select(b => b.TotalBruto)).Sum();
                    
                foreach (var grupo in grupoItemNaturezaReceita)
                {
                    IRegistroM810 registroM810 = registroM800.CriarRegistroM810();
                    registroM810.NAT_REC = HelperObject.ToStringOrEmpty(grupo.Key.NaturezaReceita);
                    registroM810.VL_REC = grupo.Sum(x => x.TotalBruto);

                    registroM800.AdicionarRegistroM810(registroM810);
                }
                        
                efdContribuicao.Arquivo.Versao.BlocoM.RegistroM001.AdicionarRegistroM800(registroM800);
            }
        }
        
        /// <summary>
        /// Creates the closing M990 record. CriarBlocoM calls this only after every other block M
        /// record has been added.
        /// </summary>
        private void CriarBlocoMSFinal(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            efdContribuicao.Arquivo.Versao.BlocoM.CriarRegistroM990();
        }
    }
}
