/*
 * Turns the non-cancelled product items of a fiscal document into Inm records carrying ICMS and
 * IPI figures for the Fortes Fiscal export. Callers take the shared builder from GetInstance, set
 * the document and the export parameters through the two Com methods, then call Build, which reads
 * both properties directly. Each item first gets a base Inm built from the company's tax regime,
 * its totals, CFOP and tax situation codes. ICMS and IPI amounts are then added according to which
 * interfaces the item's Percentual and IPI objects implement.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class IcmsIpiNotaFiscalMercadoriaBuilder
    {
        /// <summary>
        /// One instance is shared by every caller, so the document and parameters set by one caller
        /// stay in place until the next caller replaces them.
        /// </summary>
        private static IcmsIpiNotaFiscalMercadoriaBuilder _instance;

        private IcmsIpiNotaFiscalMercadoriaBuilder()
        {
        }

        public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        public static IcmsIpiNotaFiscalMercadoriaBuilder GetInstance()
        {
            // Created lazily on the first call, with no locking around the check and the
            // assignment.
            return _instance ?? (_instance = new IcmsIpiNotaFiscalMercadoriaBuilder());
        }

        public virtual IcmsIpiNotaFiscalMercadoriaBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;
            return this;
        }

        public virtual IcmsIpiNotaFiscalMercadoriaBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        /// <summary>
        /// The cancellation filter runs before OfType, so cancelled items and items that are not
        /// product items produce no record at all.
        /// </summary>
        public virtual IEnumerable<Inm> Build()
        {
            return DocumentoFiscal.Itens
                .Where(item => !item.Cancelado)
                .OfType<IItemDocumentoFiscalProduto>()
                .Select(item =>
                {
                    // The Simples Nacional flag is true for any of the three Simples regimes; the
                    // company is fetched from the parameters once per regime check for every item.
                    // The transfer CFOP is left empty for an entry document whose nature is
                    // transfer. Origin and situation codes are passed twice, once as CST A/B and
                    // once for the CSOSN fields. ToString("00") pads the IPI CST to two digits, so
                    // 2 becomes "02".
                    Inm inm = Inm.Criar()
                        .ComSimplesNacional(Parametros.ObterEmpresa().To<Emitente>().RegimeTributario.Is<SimplesNacional>() ||
                                            Parametros.ObterEmpresa().To<Emitente>().RegimeTributario.Is<SimplesNacionalMei>() ||
                                            Parametros.ObterEmpresa().To<Emitente>().RegimeTributario.Is<SimplesNacionalMe>())
                        .ComValorOperacao(item.TotalLiquido)
                        .ComUf(DocumentoFiscal.Pessoa.EnderecoPrincipal.ObterSiglaUf())
                        .ComCfop(item.OperacaoFiscal.Cfop.Codigo)
                        .ComCfopTranferencia(DocumentoFiscal.Is<IMovimentacaoEntrada>() && DocumentoFiscal.IsNaturezaTransferencia() ? string.Empty : HelperInteger.ToStringLeftZero(item.OperacaoFiscal.Cfop.Codigo, 4))
                        .ComSubstituicaoIcms(item.Percentual.Is<IPercentualSubstituicaoTributaria>() || item.Percentual.Is<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>())
                        .ComSubstituicaoIpi(false)
                        .ComSubstituicaoCofins(item.COFINS.Is<IPISCOFINSSubstituicaoTributaria>())
                        .ComSubstituicaoPisPasep(item.PIS.Is<IPISCOFINSSubstituicaoTributaria>())
                        .ComCsta(item.Percentual.OrigemMercadoria.Codigo)
                        .ComCstb(item.Percentual.SituacaoTributaria.Codigo)
                        .ComCodigoSituacaoTributariaCsosn(item.Percentual.OrigemMercadoria.Codigo)
                        .ComCsosn(item.Percentual.SituacaoTributaria.Codigo)
                        .ComCstIpi(item.IPI.CstIPI.Codigo.ToString("00"))
                        .ComCofinsMonofasico(item.COFINS.CstPISCOFINS.Is<IPISCOFINSMonofasico>())
                        .ComPisMonofasico(item.PIS.CstPISCOFINS.Is<IPISCOFINSMonofasico>())
                        .ComCalculaFecopDecreto29560De08(Parametros.FortesFiscal.CalculaFecop);

                    item.Percentual
                        .ToDo<IPercentualTributado>(icms =>
                        {
                            inm = inm
                                .ComBaseCalculoIcms(icms.ValorBaseCalculo)
                                .ComAliquotaIcms(icms.PercentualIcms)
                                .ComValorIcms(icms.Valor);
                        });

                    item.Percentual
                        .ToDo<IPercentualNaoTributado>(icms =>
                        {
                            // The gross total counts as ICMS-exempt unless the percentual's
                            // situation is exactly the Simples Nacional without credit permission
                            // type; a null IPercentual view also counts as exempt.
                            if (icms.To<IPercentual>() == null || !icms.To<IPercentual>().SituacaoTributaria.IsExactlyObject<TributadoPeloSimplesNacionalSemPermissaoDeCredito>())
                                inm = inm.ComIsentasIcms(item.TotalBruto);
                        });

                    item.IPI
                        .ToDo<IIPITributado>(ipi =>
                        {
                            inm = inm
                                .ComBaseCalculoIpi(ipi.ValorBaseCalculo)
                                .ComValorIpi(ipi.Valor);
                        });

                    // For IPI charged per unit, the unit value is stored in the
                    // base-of-calculation field.
                    item.IPI
                        .ToDo<IIPITributadoPorUnidade>(ipi =>
                        {
                            inm = inm
                                .ComBaseCalculoIpi(ipi.ValorUnidadeIpi)
                                .ComValorIpi(ipi.Valor);
                        });

                    item.IPI
                        .ToDo<IGrupoIpiNaoTributado>(ipi =>
                        {
                            // Only IPI CST 2 and 52 report the item's gross total as IPI-exempt;
                            // any other untaxed code, for example 53, writes zero.
                            inm = item.IPI.CstIPI.Codigo == 52 || item.IPI.CstIPI.Codigo == 2
                                ? inm.ComIsentasIpi(item.TotalBruto)
                                : inm.ComIsentasIpi(decimal.Zero);
                        });

                    return inm;
                })
                .ToListEmptyWhenNull();
        }
    }
}
