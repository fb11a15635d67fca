/*
 * Builds Block E of a SPED Fiscal file, which holds the ICMS, ICMS-ST and IPI settlement records,
 * from a set of movements and a set of parameters. Init stores the movements, and CriarBlocoE then
 * opens E001 and takes one of two paths. The short path writes only E100 with E110 and E116, then
 * E990. The full path adds one E200 per partner UF and the IPI record E500 before E990. E110 reads
 * the static ICMS totals of ArquivoSpedFiscalBlocoC and zeroes them, so Block C must be generated
 * before this block in the same process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsFOP;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    /// <summary>
    /// Child records are created through the objects of the spedFiscal argument, and each one is
    /// added to its parent after its fields are set.
    /// </summary>
    public class ArquivoSpedFiscalBlocoE
    {
        /// <summary>
        /// Read by E200 and E500, each of which enumerates it once. The public parameterless
        /// constructor leaves it unset.
        /// </summary>
        private readonly IEnumerable<Movimentacao> _movimentacoes;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArquivoSpedFiscalBlocoE(IEnumerable<Movimentacao> movimentacoes) => _movimentacoes = movimentacoes;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArquivoSpedFiscalBlocoE() { }

        /// <summary>
        /// Entry point used to bind the movements that the E200 and E500 queries read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ArquivoSpedFiscalBlocoE Init(IEnumerable<Movimentacao> movimentacoes)
        {
            return new ArquivoSpedFiscalBlocoE(movimentacoes);
        }

        /// <summary>
        /// Returns this so calls can be chained. It writes nothing when the file version has no
        /// Block E.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ArquivoSpedFiscalBlocoE CriarBlocoE(ParametrosArquivoSpedFiscal parametros,
            IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            #region BLOCO_E

            // If the version has no Block E, neither E001 nor E990 is written.
            if (spedFiscal.Arquivo.Versao.BlocoE.IsNull())
                return this;

            // E001 must exist first, because E100, E200 and E500 are all created and added through
            // RegistroE001.
            spedFiscal.Arquivo.Versao.BlocoE.CriarRegistroE001();

            // When EscriturarBlocoE is false, only the E100/E110 pair and E990 are written. The
            // Block C totals are still consumed and reset in this branch.
            if (!parametros.EscriturarBlocoE)
            {
                CriarRegistroE100(parametros, spedFiscal);
                spedFiscal.Arquivo.Versao.BlocoE.CriarRegistroE990();
            }
            else
            {
                CriarRegistroDoBloco(parametros, spedFiscal);
            }

            #endregion

            return this;
        }

        /// <summary>
        /// Writes the full block in this order: ICMS period E100, ICMS-ST per UF E200, IPI E500,
        /// and finally the closing E990.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistroDoBloco(ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            #region BLOCO_E

            if (spedFiscal.Arquivo.Versao.BlocoE.IsNull())
                return;

            CriarRegistroE100(parametros, spedFiscal);
            CriarRegistroE200(parametros, spedFiscal);
            CriarRegistroE500(parametros, spedFiscal);

            spedFiscal.Arquivo.Versao.BlocoE.CriarRegistroE990();

            #endregion
        }

        /// <summary>
        /// E110 is filled before E116 is created, because E116 reads E110's VL_ICMS_RECOLHER to
        /// decide whether it is written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistroE100(ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            #region E100 - PERÍODO DA APURAÇÃO

            var regE100 = spedFiscal.Arquivo.Versao.BlocoE.RegistroE001.CriarRegistroE100();

            regE100.DT_INI = parametros.DataInicial;
            regE100.DT_FIN = parametros.DataFinal;
            SetarDadosRegistroE110(regE100, parametros);
            CriarRegistroE116(regE100, parametros);

            spedFiscal.Arquivo.Versao.BlocoE.RegistroE001.AdicionarRegistroE100(regE100);

            #endregion
        }

        /// <summary>
        /// Turns the running Block C totals into the ICMS balance for the period.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetarDadosRegistroE110(IRegistroE100 reg, ParametrosArquivoSpedFiscal parametros)
        {
            #region E110 - APURAÇÃO DO ICMS

            // The balance is debits plus debit adjustments minus credits plus credit adjustments.
            // For example, 1000 + 50 − (1200 + 0) = −150, which becomes 150 of credit to carry
            // forward and an owed balance of 0.
            var saldoIcmsApurado = ArquivoSpedFiscalBlocoC.TotalDebito + ArquivoSpedFiscalBlocoC.TotalAjustesDebito -
                                   (ArquivoSpedFiscalBlocoC.TotalCredito + ArquivoSpedFiscalBlocoC.TotalAjustesCredito);
            var saldoCredorTransportar = 0.00M;

            if (saldoIcmsApurado < 0.00M)
            {
                saldoCredorTransportar = saldoIcmsApurado * -1;
                saldoIcmsApurado = 0.00M;
            }

            reg.CriarRegistroE110();
            reg.RegistroE110.VL_TOT_DEBITOS = ArquivoSpedFiscalBlocoC.TotalDebito;
            // Each static total is zeroed right after it is copied. A later call in the same
            // process without rerunning Block C would therefore report zeros.
            ArquivoSpedFiscalBlocoC.TotalDebito = 0.00M;
            reg.RegistroE110.VL_AJ_DEBITOS = ArquivoSpedFiscalBlocoC.TotalAjustesDebito;
            ArquivoSpedFiscalBlocoC.TotalAjustesDebito = 0.00M;
            // The adjustment totals and reversals are fixed at zero, while the VL_AJ_* fields
            // carry the Block C adjustment totals.
            reg.RegistroE110.VL_TOT_AJ_DEBITOS = 0.00M;
            reg.RegistroE110.VL_ESTORNOS_CRED = 0.00M;
            reg.RegistroE110.VL_TOT_CREDITOS = ArquivoSpedFiscalBlocoC.TotalCredito;
            ArquivoSpedFiscalBlocoC.TotalCredito = 0.00M;
            reg.RegistroE110.VL_AJ_CREDITOS = ArquivoSpedFiscalBlocoC.TotalAjustesCredito;
            ArquivoSpedFiscalBlocoC.TotalAjustesCredito = 0.00M;
            reg.RegistroE110.VL_TOT_AJ_CREDITOS = 0.00M;
            reg.RegistroE110.VL_ESTORNOS_DEB = 0.00M;
            // The previous credit balance is recorded as given but takes no part in the balance
            // computed above.
            reg.RegistroE110.VL_SLD_CREDOR_ANT = parametros.ValorSaldoCredorAnterior;
            reg.RegistroE110.VL_SLD_APURADO = saldoIcmsApurado;
            reg.RegistroE110.VL_TOT_DED = 0.00M;
            // No deductions are applied (VL_TOT_DED is 0), so the amount to pay equals the
            // positive balance.
            reg.RegistroE110.VL_ICMS_RECOLHER = saldoIcmsApurado;
            reg.RegistroE110.VL_SLD_CREDOR_TRANSPORTAR = saldoCredorTransportar;
            reg.RegistroE110.DEB_ESP = 0.00M;

            #endregion
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistroE116(IRegistroE100 reg, ParametrosArquivoSpedFiscal parametros)
        {
            #region E116 - OBRIGAÇÕES DO ICMS A RECOLHER - OPERAÇÕES PRÓPRIAS

            // An E116 obligation exists only when E110 shows a positive amount to pay.
            if (reg.RegistroE110.VL_ICMS_RECOLHER <= 0.00M)
                return;

            var regE116 = (IRegistroE116)reg.RegistroE110.CriarRegistroE116();

            // Obligation code 0 covers the full amount. The due date is the period end, and the
            // reference month is the period start.
            regE116.COD_OR = 0;
            regE116.VL_OR = reg.RegistroE110.VL_ICMS_RECOLHER;
            regE116.DT_VCTO = parametros.DataFinal;
            regE116.COD_REC = parametros.CodigoReceita;
            regE116.NUM_PROC = string.Empty;
            regE116.IND_PROC = null;
            regE116.PROC = string.Empty;
            regE116.TXT_COMPL = string.Empty;
            regE116.MES_REF = parametros.DataInicial;

            reg.RegistroE110.AdicionarRegistroE116(regE116);

            #endregion
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistroE200(ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            #region E200 - APURAÇÃO DO ICMS-ST

            // The company's UF is known only when its main address is an EnderecoNacional, and it
            // is null otherwise. It serves as the grouping fallback when a partner address yields
            // no UF sigla.
            var ufEmitente = (parametros.Empresa.Carteira.EnderecoPrincipal as EnderecoNacional)?.Municipio?.Uf;

            // Keeps documents that have a partner with a main address and a positive ST total.
            var notas = _movimentacoes
                .OfType<DocumentoFiscal>()
                .Where(nota => nota.Pessoa != null && nota.TotalSubstituicaoTributaria > 0 && nota.Pessoa.EnderecoPrincipal.IsNotNull())
                .ToList();

            // Groups the documents by partner UF using a one-item tuple key. Each group sums item
            // ValorSt for four combinations of document model set and CFOP prefix, where prefixes
            // 1, 2 and 3 are entries and 5 and 6 are exits. For example, a model 55 note with an
            // item CFOP 1403 (ST 30) and an item CFOP 5405 (ST 10) adds 30 to VlRetencaoStC190 and
            // 10 to VlOutCredSt.
            var vlOutrosCred = notas
                .GroupBy(nota => new Tuple<string>(nota.Pessoa.EnderecoPrincipal?.ObterSiglaUf() ?? ufEmitente.Sigla), (key, group) => new
                {
                    Uf = key.Item1,
                    VlRetencaoStC190 = group.Where(x => x.Modelo.Modelo.In(new[] { "01", "1B", "04", "55", "65" })).Sum(x =>
                        x.Itens
                        .OfType<IItemDocumentoFiscalProduto>()
                        .Where(item => item.OperacaoFiscal.Cfop.Codigo.ToStringOrEmpty().CopiarTexto(0, 1, true).In(new[] { "1", "2", "3" }))
                        .Sum(i =>
                        {
                            // Items whose Percentual is not an ST percentage contribute 0.
                            var st = i.Percentual as IPercentualSubstituicaoTributaria;
                            if (st == null) return 0;
                            return st.ValorSt;
                        })
                    ),
                    VlRetencaoStC590 = group.Where(x => x.Modelo.Modelo.In(new[] { "06", "28", "29" })).Sum(x =>
                        x.Itens
                        .OfType<IItemDocumentoFiscalProduto>()
                        .Where(item => item.OperacaoFiscal.Cfop.Codigo.ToStringOrEmpty().CopiarTexto(0, 1, true).In(new[] { "1", "2", "3" }))
                        .Sum(i =>
                        {
                            var st = i.Percentual as IPercentualSubstituicaoTributaria;
                            if (st == null) return 0;
                            return st.ValorSt;
                        })
                    ),
                    VlOutCredSt = group.Where(x => x.Modelo.Modelo.In(new[] { "01", "1B", "04", "55", "65" })).Sum(x =>
                        x.Itens
                        .OfType<IItemDocumentoFiscalProduto>()
                        .Where(item => item.OperacaoFiscal.Cfop.Codigo.ToStringOrEmpty().CopiarTexto(0, 1, true).In(new[] { "5", "6" }))
                        .Sum(i =>
                        {
                            var st = i.Percentual as IPercentualSubstituicaoTributaria;
                            if (st == null) return 0;
                            return st.ValorSt;
                        })
                    ),
                    VlDevolSt = group.Where(x => x.Modelo.Modelo.In(new[] { "06", "29", "28" })).Sum(x =>
                        x.Itens
                        .OfType<IItemDocumentoFiscalProduto>()
                        .Where(item => item.OperacaoFiscal.Cfop.Codigo.ToStringOrEmpty().CopiarTexto(0, 1, true).In(new[] { "5", "6" }))
                        .Sum(i =>
                        {
                            var st = i.Percentual as IPercentualSubstituicaoTributaria;
                            if (st == null) return 0;
                            return st.ValorSt;
                        })
                    )
                })
                .ToList();

            // One E200/E210 pair is written per UF group, so there is no E200 when no document
            // qualifies.
            foreach (var vl in vlOutrosCred)
            {
                var regE200 = spedFiscal.Arquivo.Versao.BlocoE.RegistroE001.CriarRegistroE200();

                regE200.UF = vl.Uf;
                regE200.DT_INI = parametros.DataInicial;
                regE200.DT_FIN = parametros.DataFinal;

                #region E210 - APURAÇÃO DO SALDO DEVEDOR DO ICMS-ST PELAS OPERAÇÕES PRÓPRIAS
                regE200.CriarRegistroE210();

                // The movement indicator is always ComOperacoes, since only UFs that have
                // qualifying notes reach this loop.
                regE200.RegistroE210.IND_MOV_ST = IndicadorDeMovimentoSt.ComOperacoes;
                regE200.RegistroE210.VL_SLD_CRED_ANT_ST = 0;
                regE200.RegistroE210.VL_DEVOL_ST = vl.VlDevolSt;
                regE200.RegistroE210.VL_RESSARC_ST = 0;
                // Under SpedFiscalSemConvenio115, other ST credits are not reported, and this also
                // changes the balances below.
                regE200.RegistroE210.VL_OUT_CRED_ST = parametros.ModalidadeSpedFiscal == ModalidadeSpedFiscal.SpedFiscalSemConvenio115 ? 0 : vl.VlOutCredSt;
                regE200.RegistroE210.VL_AJ_CREDITOS_ST = 0;
                // Retention sums the entry-CFOP amounts from both model sets.
                regE200.RegistroE210.VL_RETENCAO_ST = vl.VlRetencaoStC190 + vl.VlRetencaoStC590;
                regE200.RegistroE210.VL_OUT_DEB_ST = 0;
                regE200.RegistroE210.VL_AJ_DEBITOS_ST = 0;
                // VL_SLD_DEV_ANT_ST and VL_ICMS_RECOL_ST both take max(0, retention − (returns +
                // other credits)). For example, 500 − (100 + 150) = 250.
                regE200.RegistroE210.VL_SLD_DEV_ANT_ST = (regE200.RegistroE210.VL_RETENCAO_ST - (regE200.RegistroE210.VL_DEVOL_ST + regE200.RegistroE210.VL_OUT_CRED_ST)) > 0 ? regE200.RegistroE210.VL_RETENCAO_ST - (regE200.RegistroE210.VL_DEVOL_ST + regE200.RegistroE210.VL_OUT_CRED_ST) : 0.00M;
                regE200.RegistroE210.VL_DEDUCOES_ST = 0.00M;
                regE200.RegistroE210.VL_ICMS_RECOL_ST = (regE200.RegistroE210.VL_RETENCAO_ST - (regE200.RegistroE210.VL_DEVOL_ST + regE200.RegistroE210.VL_OUT_CRED_ST)) > 0 ? regE200.RegistroE210.VL_RETENCAO_ST - (regE200.RegistroE210.VL_DEVOL_ST + regE200.RegistroE210.VL_OUT_CRED_ST) : 0.00M;
                // The credit carried forward is the opposite difference, floored at 0, and is
                // always 0 under SpedFiscalSemConvenio115. For example, with retention 100,
                // returns 80 and other credits 50, the carry is 30 and the amount to pay is 0.
                regE200.RegistroE210.VL_SLD_CRED_ST_TRANSPORTAR = parametros.ModalidadeSpedFiscal != ModalidadeSpedFiscal.SpedFiscalSemConvenio115
                    && (regE200.RegistroE210.VL_DEVOL_ST + regE200.RegistroE210.VL_OUT_CRED_ST - regE200.RegistroE210.VL_RETENCAO_ST) > 0
                        ? (regE200.RegistroE210.VL_DEVOL_ST + regE200.RegistroE210.VL_OUT_CRED_ST - regE200.RegistroE210.VL_RETENCAO_ST)
                        : 0.00M;
                regE200.RegistroE210.DEB_ESP_ST = 0.00M;

                // The E250 obligation is created only when there is ST to pay.
                if (regE200.RegistroE210.VL_ICMS_RECOL_ST > 0.00M)
                {
                    regE200.CriarRegistroE250();

                    regE200.RegistroE250.CodOr = 0;
                    regE200.RegistroE250.VlOr = regE200.RegistroE210.VL_ICMS_RECOL_ST;
                    // The due date is the last day of DataFinal's month. For example, a DataFinal
                    // on day 10 of a 30-day month gives day 30 of that month.
                    regE200.RegistroE250.DtVcto = new DateTime(parametros.DataFinal.Year, parametros.DataFinal.Month, DateTime.DaysInMonth(parametros.DataFinal.Year, parametros.DataFinal.Month));
                    regE200.RegistroE250.CodRec = null;
                    regE200.RegistroE250.NumProc = null;
                    regE200.RegistroE250.IndProc = null;
                    regE200.RegistroE250.Proc = string.Empty;
                    regE200.RegistroE250.TxtCompl = string.Empty;
                    // The reference month comes from DataFinal here, whereas E116 uses
                    // DataInicial.
                    regE200.RegistroE250.MesRef = parametros.DataFinal;
                }

                #endregion

                // The E200 is added to E001 once its E210, and any E250, are filled.
                spedFiscal.Arquivo.Versao.BlocoE.RegistroE001.AdicionarRegistroE200(regE200);
            }

            #endregion
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistroE500(ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            #region E500 - APURACAO DO IPI

            // E500 is written only when the preponderant activity is PrestadorDeServicos. For
            // every other activity the block has no IPI records.
            if (parametros.AtividadePreponderanteSpedFiscal != AtividadePreponderanteSpedFiscal.PrestadorDeServicos)
                return;

            var regE500 = spedFiscal.Arquivo.Versao.BlocoE.RegistroE001.CriarRegistroE500();
            regE500.IND_APUR = PeriodoDeApuracaoDoIpi.Mensal;
            regE500.DT_INI = parametros.DataInicial;
            regE500.DT_FIN = parametros.DataFinal;

            #region E510 - CONSOLIDAÇÃO DOS VALORES DE IPI POR CST E CFOP

            // Skips cancelled movements and cancelled items. It then groups product items by CFOP
            // and by the IPI CST from CodigoCstIpi, whose second argument is true for CFOP codes
            // 5000 and above. Each group sums item totals, while base and value count only items
            // with IIPITributado IPI.
            var consolidados = _movimentacoes
                .Where(m => !m.Situacao.Is<Cancelado>())
                .OfType<DocumentoFiscal>()
                .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscalProduto>())
                .Where(i => !i.Cancelado)
                .GroupBy(item => new Tuple<int, int>(item.OperacaoFiscal.Cfop.Codigo, TributacaoArquivoFiscal.CodigoCstIpi(item.IPI, item.OperacaoFiscal.Cfop.Codigo >= 5000)),
                    (key, group) => new
                    {
                        Cfop = key.Item1,
                        Cst = key.Item2,
                        VlContIpi = group.Sum(i => i.Total),
                        VlBcIpi = group.Sum(i => i.IPI is IIPITributado ipi ? ipi.ValorBaseCalculo : 0),
                        VlIpi = group.Sum(i => i.IPI is IIPITributado ipi1 ? ipi1.Valor : 0)
                    })
                .ToList();

            // One E510 is written per distinct CFOP and CST pair.
            foreach (var consolidado in consolidados)
            {
                var regE510 = (IRegistroE510)regE500.CriarRegistroE510();

                regE510.CFOP = consolidado.Cfop;
                regE510.CST_IPI = consolidado.Cst;
                regE510.VL_CONT_IPI = consolidado.VlContIpi;
                regE510.VL_BC_IPI = consolidado.VlBcIpi;
                regE510.VL_IPI = consolidado.VlIpi;

                regE500.AdicionarRegistroE510(regE510);
            }

            #endregion

            #region E520 - APURAÇÃO DO IPI

            // E520 is built after the loop because its debit and credit totals are read back from
            // the E510 records already added to regE500.
            regE500.CriarRegistroE520();
            regE500.RegistroE520.VL_SD_ANT_IPI = 0;
            // The debit total comes from E510 records with exit CFOP prefixes 5 and 6, and the
            // credit total from those with entry prefixes 1, 2 and 3.
            regE500.RegistroE520.VL_DEB_IPI = regE500.RegistroE510.Where(e510 => e510.CFOP.ToStringOrEmpty().CopiarTexto(0, 1, true).In(new[] { "5", "6" })).Sum(e510 => e510.VL_IPI);
            regE500.RegistroE520.VL_CRED_IPI = regE500.RegistroE510.Where(e510 => e510.CFOP.ToStringOrEmpty().CopiarTexto(0, 1, true).In(new[] { "1", "2", "3" })).Sum(e510 => e510.VL_IPI);
            regE500.RegistroE520.VL_OD_IPI = 0;
            regE500.RegistroE520.VL_OC_IPI = 0;
            // Only one of the two balances is nonzero. For example, credit 120 and debit 200 give
            // VL_SD_IPI 80 and VL_SC_IPI 0.
            regE500.RegistroE520.VL_SC_IPI = (regE500.RegistroE520.VL_CRED_IPI - regE500.RegistroE520.VL_DEB_IPI) > 0.00M ? regE500.RegistroE520.VL_CRED_IPI - regE500.RegistroE520.VL_DEB_IPI : 0.00M;
            regE500.RegistroE520.VL_SD_IPI = (regE500.RegistroE520.VL_DEB_IPI - regE500.RegistroE520.VL_CRED_IPI) > 0.00M ? regE500.RegistroE520.VL_DEB_IPI - regE500.RegistroE520.VL_CRED_IPI : 0.00M;

            #endregion

            // E500 is added to E001 only after E510 and E520 are complete.
            spedFiscal.Arquivo.Versao.BlocoE.RegistroE001.AdicionarRegistroE500(regE500);

            #endregion
        }
    }
}
