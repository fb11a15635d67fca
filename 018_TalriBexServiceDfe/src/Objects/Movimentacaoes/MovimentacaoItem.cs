/*
 * Turns one item of a parsed electronic fiscal document into an immutable movement item. It
 * handles both a full invoice item (NF-e) and a fiscal receipt item (CF-e). Each constructor
 * copies quantities, prices and totals straight from the document's product group and takes the
 * product code and unit from the given ProdutoServico. It then calls the Setar* helpers, which
 * turn each tax group into an item tax object. Each helper writes a different property and returns
 * early on a null group, so a missing tax group leaves its property null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.Icms;
using TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.Importacoes;
using TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.Ipis;
using TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.Issqns;
using TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.PisCofins;
using TalriBex.ServiceDfe.Objects.Movimentacaoes.Importacoes;
using TalriBex.ServiceDfe.Objects.ProdutosEServicos;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.H01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.O01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.P01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.R01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.T01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.U01;
using CFe = MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes
{
    /// <summary>
    /// One goods or service line of a movement, keeping product values and per-tax objects built
    /// from either document layout.
    /// </summary>
    public class MovimentacaoItem
    {
        /// <summary>
        /// Invoice (NF-e) constructor. The CFOP is supplied by the caller instead of being read
        /// from det, and origemMovimento chooses the entry or exit CST tables for PIS, COFINS and
        /// IPI.
        /// </summary>
        public MovimentacaoItem(Det det, DateTime dataEmissao, ProdutoServico produtoServico, TipoOrigemMovimento origemMovimento, int cfop)
        {
            this.CodigoInterno = produtoServico.CodigoInterno;
            this.Quantidade = det.Prod.qCom;
            this.Preco = det.Prod.vUnCom;
            this.DataHora = dataEmissao;
            this.Cancelado = false;
            this.Observacao = det.infAdProd;
            this.NumeroFci = det.Prod.nFCI;
            this.Historico = new ItemHistorico(produtoServico);
            this.Cfop = cfop;
            this.IdUnidadeMedida = produtoServico.IdUnidadeMedida;
            // Discount and line total are taken as stated in the document, not recomputed from
            // quantity and price.
            this.DescontoCalculado = det.Prod.vDesc;
            this.Total = det.Prod.vProd;
            // Gross value before discount: quantity times unit price, e.g. 3 × 12.50 = 37.50,
            // while Total keeps vProd exactly as given.
            this.TotalBruto = det.Prod.qCom * det.Prod.vUnCom;
            this.OutrasDespesas = det.Prod.vOutro;
            this.Frete = det.Prod.vFrete;
            this.Seguro = det.Prod.vSeg;
            // The tax helpers touch disjoint properties, so their order does not change the
            // result.
            this.SetarImportoImportacao(det.Imposto.II);
            this.SetarIcms(det.Imposto.ICMS, det.Imposto.ICMSUFDest);
            this.SetarPis(det.Imposto.PIS, det.Imposto.PISST, origemMovimento);
            this.SetarCofins(det.Imposto.COFINS, det.Imposto.COFINSST, origemMovimento);
            this.SetarIpi(det.Imposto.IPI, origemMovimento);
            this.SetarIssqn(det.Imposto.ISSQN);
            // Each import declaration of the product becomes an ItemDeclaracaoImportacao,
            // materialized into a list at construction time.
            this.DeclaracoesImportacao = det.Prod.DI.Select(di => new ItemDeclaracaoImportacao(di)).ToList();
            // Uses Contains rather than equality and tests "S" first, so a value holding both
            // letters maps to Sim. A null or unmatched value maps to Nulo.
            this.IndicadorEscalaRelevante = det.Prod.indEscala?.Contains("S") ?? false ? TipoIndicadorEscalaRelevante.Sim :
                                           det.Prod.indEscala?.Contains("N") ?? false ? TipoIndicadorEscalaRelevante.NaoRelevante :
                                           TipoIndicadorEscalaRelevante.Nulo;
            this.CnpjFabricante = det.Prod.CNPJFab;
            this.CodigoBeneficioFiscal = det.Prod.cBenef;
        }

        /// <summary>
        /// Fiscal receipt (CF-e) constructor, always treated as an exit. Frete and Seguro stay
        /// zero, while Ipi, ImpostoImportacao, DeclaracoesImportacao, CnpjFabricante and
        /// CodigoBeneficioFiscal stay null. IndicadorEscalaRelevante keeps its enum default.
        /// </summary>
        public MovimentacaoItem(CFe.H01.Det det, DateTime dataEmissao, ProdutoServico produtoServico)
        {
            this.CodigoInterno = produtoServico.CodigoInterno;
            this.Quantidade = det.Prod.qCom;
            this.Preco = det.Prod.vUnCom;
            this.DataHora = dataEmissao;
            this.Cancelado = false;
            this.Observacao = det.infAdProd;
            // The receipt item carries no FCI number here, so an empty string is stored instead of
            // null.
            this.NumeroFci = string.Empty;
            this.Historico = new ItemHistorico(produtoServico);
            // Unlike the invoice constructor, the CFOP comes from the receipt's own product group.
            this.Cfop = det.Prod.CFOP;
            this.IdUnidadeMedida = produtoServico.IdUnidadeMedida;
            this.DescontoCalculado = det.Prod.vDesc;
            this.Total = det.Prod.vProd;
            this.TotalBruto = det.Prod.qCom * det.Prod.vUnCom;
            this.OutrasDespesas = det.Prod.vOutro;
            this.SetarIcms(det.Imposto.ICMS);
            this.SetarPis(det.Imposto.PIS, det.Imposto.PISST, TipoOrigemMovimento.Saida);
            this.SetarCofins(det.Imposto.COFINS, det.Imposto.COFINSST, TipoOrigemMovimento.Saida);
            this.SetarIssqn(det.Imposto.ISSQN);
        }

        /// <summary>
        /// Tests every CST group, then every Simples Nacional CSOSN group, with no early exit. If
        /// more than one group is present, the last non-null one checked wins. The
        /// destination-state ICMS group is passed to whichever item is built.
        /// </summary>
        private void SetarIcms(ICMS icms, ICMSUFDest icmsUfDest)
        {
            if (icms.IsNull())
                return;

            if (icms.Icms00.IsNotNull())
                this.Icms = new ItemIcmsCst(icms.Icms00).SetarIcmsDestinatario(icmsUfDest);

            if (icms.Icms10.IsNotNull())
                this.Icms = new ItemIcmsCst(icms.Icms10).SetarIcmsDestinatario(icmsUfDest);

            if (icms.Icms20.IsNotNull())
                this.Icms = new ItemIcmsCst(icms.Icms20).SetarIcmsDestinatario(icmsUfDest);

            if (icms.Icms30.IsNotNull())
                this.Icms = new ItemIcmsCst(icms.Icms30).SetarIcmsDestinatario(icmsUfDest);

            if (icms.Icms40.IsNotNull())
                this.Icms = new ItemIcmsCst(icms.Icms40).SetarIcmsDestinatario(icmsUfDest);

            if (icms.Icms51.IsNotNull())
                this.Icms = new ItemIcmsCst(icms.Icms51).SetarIcmsDestinatario(icmsUfDest);

            if (icms.Icms60.IsNotNull())
                this.Icms = new ItemIcmsCst(icms.Icms60).SetarIcmsDestinatario(icmsUfDest);

            if (icms.Icms61.IsNotNull())
                this.Icms = new ItemIcmsCst(icms.Icms61).SetarIcmsDestinatario(icmsUfDest);

            if (icms.Icms70.IsNotNull())
                this.Icms = new ItemIcmsCst(icms.Icms70).SetarIcmsDestinatario(icmsUfDest);

            if (icms.Icms90.IsNotNull())
                this.Icms = new ItemIcmsCst(icms.Icms90).SetarIcmsDestinatario(icmsUfDest);

            // From here on the groups are CSOSN codes, built as ItemIcmsCsosn instead of
            // ItemIcmsCst.
            if (icms.IcmsSN101.IsNotNull())
                this.Icms = new ItemIcmsCsosn(icms.IcmsSN101).SetarIcmsDestinatario(icmsUfDest);

            if (icms.IcmsSN102.IsNotNull())
                this.Icms = new ItemIcmsCsosn(icms.IcmsSN102).SetarIcmsDestinatario(icmsUfDest);

            if (icms.IcmsSN201.IsNotNull())
                this.Icms = new ItemIcmsCsosn(icms.IcmsSN201).SetarIcmsDestinatario(icmsUfDest);

            if (icms.IcmsSN202.IsNotNull())
                this.Icms = new ItemIcmsCsosn(icms.IcmsSN202).SetarIcmsDestinatario(icmsUfDest);

            if (icms.IcmsSN500.IsNotNull())
                this.Icms = new ItemIcmsCsosn(icms.IcmsSN500).SetarIcmsDestinatario(icmsUfDest);

            if (icms.IcmsSN900.IsNotNull())
                this.Icms = new ItemIcmsCsosn(icms.IcmsSN900).SetarIcmsDestinatario(icmsUfDest);
        }

        /// <summary>
        /// Import tax is set only when the II group exists; otherwise ImpostoImportacao stays null.
        /// </summary>
        private void SetarImportoImportacao(II ii)
        {
            if (ii.IsNull())
                return;

            this.ImpostoImportacao = new ItemImportacao(ii);
        }

        /// <summary>
        /// Receipt ICMS recognizes only groups 00, 40, SN102 and SN900. Any other group leaves Icms
        /// null, and no destination-state data is attached.
        /// </summary>
        private void SetarIcms(CFe.N01.ICMS icms)
        {
            if (icms.IsNull())
                return;

            if (icms.Icms00.IsNotNull())
                this.Icms = new ItemIcmsCst(icms.Icms00);

            if (icms.Icms40.IsNotNull())
                this.Icms = new ItemIcmsCst(icms.Icms40);

            if (icms.IcmsSN102.IsNotNull())
                this.Icms = new ItemIcmsCsosn(icms.IcmsSN102);

            if (icms.IcmsSN900.IsNotNull())
                this.Icms = new ItemIcmsCsosn(icms.IcmsSN900);
        }

        /// <summary>
        /// Maps the movement origin to the entry or exit PIS CST table, then checks the four groups
        /// in order, letting a later non-null group replace an earlier one. Only the non-taxed
        /// group gets the PIS substitution data attached. A PIS object with none of these groups
        /// leaves Pis null.
        /// </summary>
        private void SetarPis(PIS pis, PISST pisSt, TipoOrigemMovimento origemMovimento)
        {
            if (pis.IsNull())
                return;

            var tipoPisCofins = origemMovimento.Equals(TipoOrigemMovimento.Entrada) ? TipoCstPisCofins.Entrada : TipoCstPisCofins.Saida;

            if (pis.PISAliq.IsNotNull())
                this.Pis = new ItemPis(pis.PISAliq, tipoPisCofins);

            if (pis.PISOutr.IsNotNull())
                this.Pis = new ItemPis(pis.PISOutr, tipoPisCofins);

            if (pis.PISQtde.IsNotNull())
                this.Pis = new ItemPis(pis.PISQtde, tipoPisCofins);

            // The cast is needed because SetarPisSt's return value is assigned to the
            // interface-typed property.
            if (pis.PISNT.IsNotNull())
                this.Pis = (IItemPisCofins) new ItemPis(pis.PISNT, tipoPisCofins).SetarPisSt(pisSt);
        }

        /// <summary>
        /// Receipt overload with the same group order and override behaviour as the invoice
        /// version. It is called only with Saida, so exit codes are used.
        /// </summary>
        private void SetarPis(CFe.Q01.PIS pis, CFe.R01.PISST pisSt, TipoOrigemMovimento origemMovimento)
        {
            if (pis.IsNull())
                return;

            var tipoPisCofins = origemMovimento.Equals(TipoOrigemMovimento.Entrada) ? TipoCstPisCofins.Entrada : TipoCstPisCofins.Saida;

            if (pis.PISAliq.IsNotNull())
                this.Pis = new ItemPis(pis.PISAliq, tipoPisCofins);

            if (pis.PISOutr.IsNotNull())
                this.Pis = new ItemPis(pis.PISOutr, tipoPisCofins);

            if (pis.PISQtde.IsNotNull())
                this.Pis = new ItemPis(pis.PISQtde, tipoPisCofins);

            if (pis.PISNT.IsNotNull())
                this.Pis = (IItemPisCofins) new ItemPis(pis.PISNT, tipoPisCofins).SetarPisSt(pisSt);
        }

        /// <summary>
        /// Same logic as SetarPis for COFINS: entry or exit CST table, later groups override
        /// earlier ones, and only the non-taxed group receives the substitution data.
        /// </summary>
        private void SetarCofins(COFINS cofins, COFINSST cofinsSt, TipoOrigemMovimento origemMovimento)
        {
            if (cofins.IsNull())
                return;

            var tipoPisCofins = origemMovimento.Equals(TipoOrigemMovimento.Entrada) ? TipoCstPisCofins.Entrada : TipoCstPisCofins.Saida;

            if (cofins.COFINSAliq.IsNotNull())
                this.Cofins = new ItemCofins(cofins.COFINSAliq, tipoPisCofins);

            if (cofins.COFINSOutr.IsNotNull())
                this.Cofins = new ItemCofins(cofins.COFINSOutr, tipoPisCofins);

            if (cofins.COFINSQtde.IsNotNull())
                this.Cofins = new ItemCofins(cofins.COFINSQtde, tipoPisCofins);

            if (cofins.COFINSNT.IsNotNull())
                this.Cofins = (IItemPisCofins) new ItemCofins(cofins.COFINSNT, tipoPisCofins).SetarCofinsSt(cofinsSt);
        }

        /// <summary>
        /// Receipt COFINS overload mirroring the invoice one; its caller always passes Saida.
        /// </summary>
        private void SetarCofins(CFe.S01.COFINS cofins, CFe.T01.COFINSST cofinsSt, TipoOrigemMovimento origemMovimento)
        {
            if (cofins.IsNull())
                return;

            var tipoPisCofins = origemMovimento.Equals(TipoOrigemMovimento.Entrada) ? TipoCstPisCofins.Entrada : TipoCstPisCofins.Saida;

            if (cofins.COFINSAliq.IsNotNull())
                this.Cofins = new ItemCofins(cofins.COFINSAliq, tipoPisCofins);

            if (cofins.COFINSOutr.IsNotNull())
                this.Cofins = new ItemCofins(cofins.COFINSOutr, tipoPisCofins);

            if (cofins.COFINSQtde.IsNotNull())
                this.Cofins = new ItemCofins(cofins.COFINSQtde, tipoPisCofins);

            if (cofins.COFINSNT.IsNotNull())
                this.Cofins = (IItemPisCofins) new ItemCofins(cofins.COFINSNT, tipoPisCofins).SetarCofinsSt(cofinsSt);
        }

        /// <summary>
        /// The entry or exit IPI CST table follows the movement origin. The enquadramento code cEnq
        /// is converted to an integer for the item.
        /// </summary>
        private void SetarIpi(IPI ipi, TipoOrigemMovimento origemMovimento)
        {
            if (ipi.IsNull())
                return;

            var cst = origemMovimento.Equals(TipoOrigemMovimento.Entrada) ? TipoCstIpi.Entrada : TipoCstIpi.Saida;
            // The non-taxed group takes priority. IPITrib is used whenever IPINT is null, without
            // checking it first.
            this.Ipi = ipi.IPINT.IsNotNull() ? new ItemIpi(ipi.IPINT, ipi.cEnq.ToInt(), cst) : new ItemIpi(ipi.IPITrib, ipi.cEnq.ToInt(), cst);
        }

        /// <summary>
        /// Service tax is built only when the ISSQN group exists.
        /// </summary>
        private void SetarIssqn(ISSQN issqn)
        {
            if (issqn.IsNull())
                return;

            this.Issqn = new ItemIssqn(issqn);
        }

        /// <summary>
        /// Receipt ISSQN group, handled the same way as the invoice overload.
        /// </summary>
        private void SetarIssqn(CFe.U01.ISSQN issqn)
        {
            if (issqn.IsNull())
                return;

            this.Issqn = new ItemIssqn(issqn);
        }

        /// <summary>
        /// These properties are read-only and set once by a constructor; Cancelado always starts as
        /// false.
        /// </summary>
        public String CodigoInterno { get; }
        public Decimal Quantidade { get; }
        public Decimal Preco { get; }
        public DateTime DataHora { get; }
        public Boolean Cancelado { get; }
        public String Observacao { get; }
        public String NumeroFci { get; }
        public ItemHistorico Historico { get; }
        public Int32 Cfop { get; }
        public Int32 IdUnidadeMedida { get; }
        public Decimal DescontoCalculado { get; }
        public Decimal Total { get; }
        public Decimal TotalBruto { get; }
        /// <summary>
        /// OutrasDespesas, Frete and Seguro come straight from vOutro, vFrete and vSeg; TotalBruto
        /// does not include them.
        /// </summary>
        public decimal OutrasDespesas { get; }
        public Decimal Frete { get; }
        public Decimal Seguro { get; }
        /// <summary>
        /// Tax properties have private setters written only by the Setar* helpers during
        /// construction. A property is null when its group was absent or matched no recognized
        /// variant.
        /// </summary>
        public IItemIcms Icms { get; private set; }
        public IItemPisCofins Pis { get; private set; }
        public IItemPisCofins Cofins { get; private set; }
        public IItemIpi Ipi { get; private set; }
        public IItemIssqn Issqn { get; private set; }
        public IItemImportacao ImpostoImportacao { get; private set; }
        /// <summary>
        /// For receipt items this is never assigned and stays null, so callers iterating it must
        /// check.
        /// </summary>
        public IEnumerable<ItemDeclaracaoImportacao> DeclaracoesImportacao { get; }
        public TipoIndicadorEscalaRelevante IndicadorEscalaRelevante { get; }
        public string CnpjFabricante { get; }
        public string CodigoBeneficioFiscal { get; }
    }
}
