/*
 * Converts the ICMS tax groups of a parsed NF-e or CF-e item into the shared Icms model. IcmsCsosn
 * takes the CSOSN groups and IcmsSt the CST groups, with one constructor per group class. Each
 * constructor copies the origin and the tax situation code, plus whichever rates its group
 * carries. Some constructors also fix PercentualBaseCalculo at 100. After construction,
 * SetarIcmsDestinatario can be chained on to overwrite the poverty-fund rate from the
 * destination-state group.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;

namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais
{
    public class IcmsCsosn : Icms
    {
        public IcmsCsosn(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSSN101 icmssn101)
        {
            CodigoOrigemMercadoria = icmssn101.orig;
            CodigoSituacaoTributaria = icmssn101.CSOSN;
            // The base is fixed at 100 percent even though this group has no own ICMS rate;
            // pCredSN is the only percentage copied.
            PercentualBaseCalculo = 100;
            PercentualSimplesNacional = icmssn101.pCredSN;
        }

        /// <summary>
        /// The 102 groups, from both NF-e and CF-e, carry no rates, so only origin and CSOSN are
        /// set and every other property stays as the Icms base leaves it.
        /// </summary>
        public IcmsCsosn(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSSN102 icmssn102)
        {
            CodigoOrigemMercadoria = icmssn102.orig;
            CodigoSituacaoTributaria = icmssn102.CSOSN;
        }

        public IcmsCsosn(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01.ICMSSN102 icmssn102)
        {
            // The CF-e classes expose origin as Orig, where the NF-e classes use orig.
            CodigoOrigemMercadoria = icmssn102.Orig;
            CodigoSituacaoTributaria = icmssn102.CSOSN;
        }

        public IcmsCsosn(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSSN201 icmssn201)
        {
            CodigoOrigemMercadoria = icmssn201.orig;
            CodigoSituacaoTributaria = icmssn201.CSOSN;
            // The cast converts by underlying numeric value, so modBCST must line up with the
            // project's enum; an unmatched value is kept as an unnamed enum value rather than
            // rejected.
            ModalidadeBaseCalculoSt = (ModalidadeBaseCalculoSt)icmssn201.modBCST;
            PercentualMva = icmssn201.pMVAST;
            PercentualInterno = icmssn201.pICMSST;
            // pICMSST feeds both PercentualInterno and PercentualIcms here, while the SN202
            // constructor sets only PercentualInterno, so PercentualIcms differs between 201 and
            // 202 items with the same ST rate.
            PercentualIcms = icmssn201.pICMSST;
            PercentualSimplesNacional = icmssn201.pCredSN;
            PercentualFundoCombatePobrezaSt = icmssn201.pFCPST;
        }

        public IcmsCsosn(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSSN202 icmssn202)
        {
            CodigoOrigemMercadoria = icmssn202.orig;
            CodigoSituacaoTributaria = icmssn202.CSOSN;
            ModalidadeBaseCalculoSt = (ModalidadeBaseCalculoSt)icmssn202.modBCST;
            PercentualMva = icmssn202.pMVAST;
            PercentualInterno = icmssn202.pICMSST;
            PercentualFundoCombatePobrezaSt = icmssn202.pFCPST;
        }

        public IcmsCsosn(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSSN500 icmssn500)
        {
            CodigoOrigemMercadoria = icmssn500.orig;
            CodigoSituacaoTributaria = icmssn500.CSOSN;
            // The retained rate pFCPSTRet goes into the same property that pFCPST fills in the
            // other groups, as in the ICMS60 constructor.
            PercentualFundoCombatePobrezaSt = icmssn500.pFCPSTRet;
        }

        public IcmsCsosn(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSSN900 icmssn900)
        {
            // Only this constructor checks for null; the others dereference their argument
            // directly and throw NullReferenceException on null.
            if (icmssn900 != null)
            {
                CodigoOrigemMercadoria = icmssn900.orig;
                CodigoSituacaoTributaria = icmssn900.CSOSN;
                ModalidadeBaseCalculo = (ModalidadeBaseCalculo)icmssn900.modBC;
                PercentualReducaoBaseCalculo = icmssn900.pRedBC;
                PercentualBaseCalculo = 100;
                PercentualIcms = icmssn900.pICMS;
                ModalidadeBaseCalculoSt = (ModalidadeBaseCalculoSt)icmssn900.modBCST;
                PercentualMva = icmssn900.pMVAST;
                PercentualInterno = icmssn900.pICMSST;
                PercentualSimplesNacional = icmssn900.pCredSN;
                PercentualFundoCombatePobrezaSt = icmssn900.pFCPST;
            }
            else
            {
                // With no group, every property is zeroed and the enums take their 0 value,
                // including PercentualBaseCalculo, which is 100 when a group is present.
                CodigoOrigemMercadoria = 0;
                CodigoSituacaoTributaria = 0;
                ModalidadeBaseCalculo = 0;
                PercentualReducaoBaseCalculo = 0;
                PercentualBaseCalculo = 0;
                PercentualIcms = 0;
                ModalidadeBaseCalculoSt = 0;
                PercentualMva = 0;
                PercentualInterno = 0;
                PercentualSimplesNacional = 0;
                PercentualFundoCombatePobrezaSt = 0;
            }
        }

        public IcmsCsosn(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01.ICMSSN900 icmssn900)
        {
            // The CF-e 900 group yields only origin, CSOSN and pICMS, with no modalities, ST rates
            // or reduction, unlike the NF-e 900 constructor.
            CodigoOrigemMercadoria = icmssn900.Orig;
            CodigoSituacaoTributaria = icmssn900.CSOSN;
            PercentualBaseCalculo = 100;
            PercentualIcms = icmssn900.pICMS;
        }

        /// <summary>
        /// Returns the same instance so it can be chained after a constructor; an absent
        /// destination group leaves the object unchanged.
        /// </summary>
        public Icms SetarIcmsDestinatario(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSUFDest icmsUfDest)
        {
            if (icmsUfDest.IsNull())
                return this;

            // No IcmsCsosn constructor sets PercentualFundoCombatePobreza, so on this class that
            // property comes only from this call.
            PercentualFundoCombatePobreza = icmsUfDest.pICMSUFDest;
            return this;
        }
    }

    public class IcmsSt : Icms
    {
        // ICMS 00
        public IcmsSt(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMS00 icms00)
        {
            CodigoOrigemMercadoria = icms00.orig;
            CodigoSituacaoTributaria = icms00.CST;
            ModalidadeBaseCalculo = (ModalidadeBaseCalculo)icms00.modBC;
            PercentualBaseCalculo = 100;
            PercentualIcms = icms00.pICMS;
        }

        // ICMS 00 CFE
        public IcmsSt(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01.ICMS00 icms00)
        {
            // The CF-e ICMS00 has no modBC, so ModalidadeBaseCalculo is left unset, unlike the
            // NF-e variant above.
            CodigoOrigemMercadoria = icms00.Orig;
            CodigoSituacaoTributaria = icms00.CST;
            PercentualBaseCalculo = 100;
            PercentualIcms = icms00.pICMS;
        }

        // ICMS 10
        public IcmsSt(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMS10 icms10)
        {
            CodigoOrigemMercadoria = icms10.orig;
            CodigoSituacaoTributaria = icms10.CST;
            ModalidadeBaseCalculo = (ModalidadeBaseCalculo)icms10.modBC;
            PercentualBaseCalculo = 100;
            PercentualIcms = icms10.pICMS;
            // A zero ST rate is replaced by 1, so PercentualInterno is never 0 here: a pICMSST of
            // 0 gives 1 and 18 gives 18. ICMS70 does the same, while ICMS30 and ICMS90 copy the
            // rate as is.
            PercentualInterno = icms10.pICMSST == 0 ? 1 : icms10.pICMSST;
            ModalidadeBaseCalculoSt = (ModalidadeBaseCalculoSt)icms10.modBCST;
            PercentualMva = icms10.pMVAST;
            PercentualFundoCombatePobreza = icms10.pFCP;
            PercentualFundoCombatePobrezaSt = icms10.pFCPST;
        }

        // ICMS 20
        public IcmsSt(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMS20 icms20)
        {
            CodigoOrigemMercadoria = icms20.orig;
            CodigoSituacaoTributaria = icms20.CST;
            ModalidadeBaseCalculo = (ModalidadeBaseCalculo)icms20.modBC;
            // The reduction is stored on its own, and PercentualBaseCalculo stays 100 rather than
            // being lowered by pRedBC here.
            PercentualReducaoBaseCalculo = icms20.pRedBC;
            PercentualBaseCalculo = 100;
            PercentualIcms = icms20.pICMS;
            PercentualFundoCombatePobreza = icms20.pFCP;
        }

        // ICMS 30
        public IcmsSt(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMS30 icms30)
        {
            CodigoOrigemMercadoria = icms30.orig;
            CodigoSituacaoTributaria = icms30.CST;
            // ICMS30 holds only the ST part, so no own-operation rate, base modality or base
            // percentage is set.
            ModalidadeBaseCalculoSt = (ModalidadeBaseCalculoSt)icms30.modBCST;
            PercentualMva = icms30.pMVAST;
            PercentualInterno = icms30.pICMSST;
            PercentualFundoCombatePobrezaSt = icms30.pFCPST;
        }

        // ICMS 40
        public IcmsSt(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMS40 icms40)
        {
            CodigoOrigemMercadoria = icms40.orig;
            CodigoSituacaoTributaria = icms40.CST;
        }

        // ICMS 40 CFE
        public IcmsSt(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01.ICMS40 icms40)
        {
            CodigoOrigemMercadoria = icms40.Orig;
            CodigoSituacaoTributaria = icms40.CST;
        }

        // ICMS 51
        public IcmsSt(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMS51 icms51)
        {
            CodigoOrigemMercadoria = icms51.orig;
            CodigoSituacaoTributaria = icms51.CST;
            ModalidadeBaseCalculo = (ModalidadeBaseCalculo)icms51.modBC;
            PercentualReducaoBaseCalculo = icms51.pRedBC;
            PercentualBaseCalculo = 100;
            PercentualIcms = icms51.pICMS;
            // This is the only constructor that sets PercentualDiferimento.
            PercentualDiferimento = icms51.pDif;
        }

        // ICMS 60 
        public IcmsSt(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMS60 icms60)
        {
            CodigoOrigemMercadoria = icms60.orig;
            CodigoSituacaoTributaria = icms60.CST;
            PercentualFundoCombatePobrezaSt = icms60.pFCPSTRet;
        }

        // ICMS 61 
        public IcmsSt(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMS61 icms61)
        {
            CodigoOrigemMercadoria = icms61.orig;
            CodigoSituacaoTributaria = icms61.CST;
        }

        // ICMS 70 
        public IcmsSt(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMS70 icms70)
        {
            CodigoOrigemMercadoria = icms70.orig;
            CodigoSituacaoTributaria = icms70.CST;
            ModalidadeBaseCalculo = (ModalidadeBaseCalculo)icms70.modBC;
            PercentualReducaoBaseCalculo = icms70.pRedBC;
            PercentualBaseCalculo = 100;
            PercentualIcms = icms70.pICMS;
            ModalidadeBaseCalculoSt = (ModalidadeBaseCalculoSt)icms70.modBCST;
            PercentualMva = icms70.pMVAST;
            PercentualInterno = icms70.pICMSST == 0 ? 1 : icms70.pICMSST;
            PercentualFundoCombatePobreza = icms70.pFCP;
            PercentualFundoCombatePobrezaSt = icms70.pFCPST;
        }

        // ICMS 90
        public IcmsSt(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMS90 icms90)
        {
            CodigoOrigemMercadoria = icms90.orig;
            CodigoSituacaoTributaria = icms90.CST;
            ModalidadeBaseCalculo = (ModalidadeBaseCalculo)icms90.modBC;
            PercentualReducaoBaseCalculo = icms90.pRedBC;
            PercentualBaseCalculo = 100;
            PercentualIcms = icms90.pICMS;
            ModalidadeBaseCalculoSt = (ModalidadeBaseCalculoSt)icms90.modBCST;
            PercentualMva = icms90.pMVAST;
            PercentualInterno = icms90.pICMSST;
            PercentualFundoCombatePobreza = icms90.pFCP;
            PercentualFundoCombatePobrezaSt = icms90.pFCPST;
        }

        // ICMSST
        public IcmsSt(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSST icmsSt)
        {
            CodigoOrigemMercadoria = icmsSt.orig;
            CodigoSituacaoTributaria = icmsSt.CST;
            // The ST rate pST is stored in PercentualIcms, the property the other groups use for
            // the own-operation rate.
            PercentualIcms = icmsSt.pST;
            PercentualFundoCombatePobrezaSt = icmsSt.pFCPSTRet;
            PercentualBaseCalculoSt = icmsSt.vBCSTRet;
        }

        public Icms SetarIcmsDestinatario(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSUFDest icmsUfDest)
        {
            if (icmsUfDest.IsNull())
                return this;

            // The destination value overwrites any constructor-set PercentualFundoCombatePobreza:
            // an ICMS10 item with pFCP 2 followed by a group with pICMSUFDest 18 ends at 18.
            PercentualFundoCombatePobreza = icmsUfDest.pICMSUFDest;
            return this;
        }
    }
}
