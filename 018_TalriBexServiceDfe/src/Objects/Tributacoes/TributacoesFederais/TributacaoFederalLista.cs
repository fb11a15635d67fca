/*
 * Turns per-code NFe entry, NFe exit and CFe tax groups into TributacaoFederal objects collected
 * in TributacoesFederais. For each code, ProcessarTributacaoFederal looks up the three tax groups,
 * then ProcessarTributacaoPisCofins and ProcessarTributacaoIpi pick, for each tax and direction,
 * the first source present or a default object. The Criar helpers choose which subgroup
 * constructor to call by checking subgroups in a fixed order.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using ImpostoCfe = MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.M01.Imposto;
using ImpostoNfe = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.M01.Imposto;

namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais
{
    public class TributacaoFederalLista
    {
        public TributacaoFederalLista()
        {
            TributacoesFederais = new List<TributacaoFederal>();
        }

        /// <summary>
        /// Each code produces exactly one entry, even when no tax data matches it, so a repeated
        /// code yields repeated entries. Each lookup scans its sequence linearly, so cost grows
        /// with codes times items.
        /// </summary>
        public void ProcessarTributacaoFederal(IEnumerable<string> codigos,
            IEnumerable<KeyValuePair<string, ImpostoNfe>> impostosNfeEntrada,
            IEnumerable<KeyValuePair<string, ImpostoNfe>> impostosNfeSaida,
            IEnumerable<KeyValuePair<string, ImpostoCfe>> impostosCfe)
        {
            foreach (var codigo in codigos)
            {
                // FirstOrDefault on a KeyValuePair sequence returns the default pair when nothing
                // matches, whose Value is null; the Processar methods then fall back to defaults.
                // When a key repeats, the first pair wins.
                var impostoNfeEntrada = impostosNfeEntrada.FirstOrDefault(i => i.Key == codigo);
                var impostoNfeSaida = impostosNfeSaida.FirstOrDefault(i => i.Key == codigo);
                var impostoCfe = impostosCfe.FirstOrDefault(i => i.Key == codigo);

                var tributacaoPisCofins = ProcessarTributacaoPisCofins(impostoNfeEntrada.Value, impostoNfeSaida.Value, impostoCfe.Value);
                var tributacaoIpi = ProcessarTributacaoIpi(impostoNfeEntrada.Value, impostoNfeSaida.Value);
                var tributacaoFederal = new TributacaoFederal(tributacaoIpi, tributacaoPisCofins, codigo);

                TributacoesFederais.Add(tributacaoFederal);
            }
        }

        private TributacaoPisCofins ProcessarTributacaoPisCofins(ImpostoNfe impostoNfeEntrada, ImpostoNfe impostoNfeSaida, ImpostoCfe impostoCfe)
        {
            // Entry PIS comes only from the entry NFe; the CFe is never used for entry.
            var pisNfeEntrada = impostoNfeEntrada != null && impostoNfeEntrada.PIS.IsNotNull()
                ? CriarPisNfe(impostoNfeEntrada.PIS, impostoNfeEntrada.PISST, Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins.PisCofinsEntrada)
                : new Pis(Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins.PisCofinsEntrada);

            // Exit PIS prefers the exit NFe, then the CFe, then a default; e.g. with no exit NFe
            // but a CFe carrying PIS, CriarPisCfe builds it.
            var pisNfeSaida = impostoNfeSaida != null && impostoNfeSaida.PIS.IsNotNull()
                ? CriarPisNfe(impostoNfeSaida.PIS, impostoNfeSaida.PISST, Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins.PisCofinsSaida)
                : impostoCfe != null && impostoCfe.PIS.IsNotNull()
                ? CriarPisCfe(impostoCfe.PIS, impostoCfe.PISST, Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins.PisCofinsSaida)
                : new Pis(Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins.PisCofinsSaida);

            // COFINS follows the same selection as PIS but independently, so exit PIS may come
            // from the NFe while exit COFINS comes from the CFe.
            var cofinsNfeEntrada = impostoNfeEntrada != null && impostoNfeEntrada.COFINS.IsNotNull()
                ? CriarCofinsNfe(impostoNfeEntrada.COFINS, impostoNfeEntrada.COFINSST, Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins.PisCofinsEntrada)
                : new Cofins(Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins.PisCofinsEntrada);

            var cofinsNfeSaida = impostoNfeSaida != null && impostoNfeSaida.COFINS.IsNotNull()
                ? CriarCofinsNfe(impostoNfeSaida.COFINS, impostoNfeSaida.COFINSST, Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins.PisCofinsSaida)
                : impostoCfe != null && impostoCfe.COFINS.IsNotNull()
                ? CriarCofinsCfe(impostoCfe.COFINS, impostoCfe.COFINSST, Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins.PisCofinsSaida)
                : new Cofins(Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins.PisCofinsSaida);

            return new TributacaoPisCofins(pisNfeEntrada, pisNfeSaida, cofinsNfeEntrada, cofinsNfeSaida);
        }

        /// <summary>
        /// IPI has no CFe source; both directions come from the NFe or default to the Ipi
        /// constructor's fixed CST and enquadramento 999.
        /// </summary>
        private TributacaoIpi ProcessarTributacaoIpi(ImpostoNfe impostoNfeEntrada, ImpostoNfe impostoNfeSaida)
        {
            var ipiNfeEntrada = impostoNfeEntrada != null && impostoNfeEntrada.IPI.IsNotNull()
                ? CriarIpiNfe(impostoNfeEntrada.IPI, Framework.Models.Enums.TributacoesFederais.TipoCstIpi.Entrada)
                : new Ipi(Framework.Models.Enums.TributacoesFederais.TipoCstIpi.Entrada);

            var ipiNfeSaida = impostoNfeSaida != null && impostoNfeSaida.IPI.IsNotNull()
                ? CriarIpiNfe(impostoNfeSaida.IPI, Framework.Models.Enums.TributacoesFederais.TipoCstIpi.Saida)
                : new Ipi(Framework.Models.Enums.TributacoesFederais.TipoCstIpi.Saida);

            return new TributacaoIpi(ipiNfeEntrada, ipiNfeSaida);
        }

        /// <summary>
        /// Subgroups are tried in order Aliq, Outr, Qtde, SN; the ST group is applied only on the
        /// final COFINSNT path, so it is dropped whenever an earlier subgroup is present.
        /// </summary>
        private Cofins CriarCofinsCfe(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.S01.COFINS cofins, MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.T01.COFINSST cofinsSt, Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins tipoCst)
        {
            if (cofins.COFINSAliq.IsNotNull()) return new Cofins(cofins.COFINSAliq, tipoCst);
            if (cofins.COFINSOutr.IsNotNull()) return new Cofins(cofins.COFINSOutr, tipoCst);
            if (cofins.COFINSQtde.IsNotNull()) return new Cofins(cofins.COFINSQtde, tipoCst);
            if (cofins.COFINSSN.IsNotNull()) return new Cofins(cofins.COFINSSN, tipoCst);
            return (Cofins)new Cofins(cofins.COFINSNT, tipoCst).SetarCofinsSt(cofinsSt);
        }

        /// <summary>
        /// Same order as the CFe variant, without the SN step.
        /// </summary>
        private Cofins CriarCofinsNfe(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01.COFINS cofins, MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.T01.COFINSST cofinsSt, Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins tipoCst)
        {
            if (cofins.COFINSAliq.IsNotNull()) return new Cofins(cofins.COFINSAliq, tipoCst);
            if (cofins.COFINSOutr.IsNotNull()) return new Cofins(cofins.COFINSOutr, tipoCst);
            if (cofins.COFINSQtde.IsNotNull()) return new Cofins(cofins.COFINSQtde, tipoCst);
            return (Cofins)new Cofins(cofins.COFINSNT, tipoCst).SetarCofinsSt(cofinsSt);
        }

        /// <summary>
        /// Same selection as CriarCofinsCfe for PIS; the cast holds because Pis.SetarPisSt returns
        /// the same instance.
        /// </summary>
        private Pis CriarPisCfe(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Q01.PIS pis, MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.R01.PISST pisSt, Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins tipoCst)
        {
            if (pis.PISAliq.IsNotNull()) return new Pis(pis.PISAliq, tipoCst);
            if (pis.PISOutr.IsNotNull()) return new Pis(pis.PISOutr, tipoCst);
            if (pis.PISQtde.IsNotNull()) return new Pis(pis.PISQtde, tipoCst);
            if (pis.PISSN.IsNotNull()) return new Pis(pis.PISSN, tipoCst);
            return (Pis)new Pis(pis.PISNT, tipoCst).SetarPisSt(pisSt);
        }

        /// <summary>
        /// NFe PIS order: Aliq, Outr, Qtde, then PISNT with ST applied.
        /// </summary>
        private Pis CriarPisNfe(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01.PIS pis, MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.R01.PISST pisSt, Framework.Models.Enums.TributacoesFederais.TipoCstPisCofins tipoCst)
        {
            if (pis.PISAliq.IsNotNull()) return new Pis(pis.PISAliq, tipoCst);
            if (pis.PISOutr.IsNotNull()) return new Pis(pis.PISOutr, tipoCst);
            if (pis.PISQtde.IsNotNull()) return new Pis(pis.PISQtde, tipoCst);
            return (Pis)new Pis(pis.PISNT, tipoCst).SetarPisSt(pisSt);
        }

        /// <summary>
        /// When IPINT is absent the IPITrib constructor is used, otherwise the IPINT one; cEnq is
        /// converted with ToInt before being stored as the enquadramento code.
        /// </summary>
        private Ipi CriarIpiNfe(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.O01.IPI ipi, Framework.Models.Enums.TributacoesFederais.TipoCstIpi tipoCst)
        {
            return !ipi.IPINT.IsNotNull() 
                ? new Ipi(ipi.IPITrib, ipi.cEnq.ToInt(), tipoCst) 
                : new Ipi(ipi.IPINT, ipi.cEnq.ToInt(), tipoCst);
        }

        /// <summary>
        /// The list is created once and only appended to, so repeated ProcessarTributacaoFederal
        /// calls accumulate entries.
        /// </summary>
        public IList<TributacaoFederal> TributacoesFederais { get; }
    }
}
