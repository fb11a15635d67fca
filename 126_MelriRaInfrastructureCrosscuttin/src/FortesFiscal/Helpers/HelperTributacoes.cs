using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers
{
    /// <summary>
    /// Turns the suite's tax codes into the letters and codes of the fiscal export's taxation
    /// columns: ICMS by CST (table B) or CSOSN, ECF taxation, ISS (table 9), IPI by CST, and the
    /// tax-substitution base modality.
    /// </summary>
    public static class HelperTributacoes
    {
        /// <summary>
        /// T taxed, I exempt or not taxed, S tax already collected by substitution, O other.
        /// Accepts a CST of table B (00 to 90) or a Simples Nacional CSOSN (101 to 900).
        /// </summary>
        public static string ObterTributacaoIcms(int codigo)
        {
            switch (codigo)
            {
                case 0:
                case 10:
                case 20:
                case 70:
                case 101:
                case 102:
                case 201:
                case 202:
                case 900:
                    return "T";
                case 30:
                case 40:
                case 41:
                case 103:
                case 203:
                case 300:
                case 400:
                    return "I";
                case 60:
                case 500:
                    return "S";
                default:
                    return "O";
            }
        }

        /// <summary>
        /// The ECF taxation letter: T by rate, I exempt, N not taxed, F tax substitution, S services.
        /// </summary>
        public static string ObterTributacaoCupomFiscal(Tributacao tributacao)
        {
            switch (tributacao)
            {
                case Tributacao.Aliquota:
                case Tributacao.ReducaoBase:
                    return "T";
                case Tributacao.Isencao:
                    return "I";
                case Tributacao.NaoTributada:
                case Tributacao.Nenhum:
                    return "N";
                case Tributacao.SubstituicaoTributaria:
                case Tributacao.ICMSRetidoST:
                    return "F";
                default:
                    return "S";
            }
        }

        /// <summary>
        /// The ISS taxation of table 9, two digits: taxable in the company's municipality (01) or
        /// outside it (02), exempt (03), immune (04), withheld by the payer (05), taxed where
        /// provided (06), individual micro-entrepreneur (07), not taxable (08), no incidence (09).
        /// A service taxable inside the municipality of a company whose municipality is not known
        /// (code 0) counts as taxable outside it.
        /// </summary>
        public static string ObterTributacaoIss(TipoTributacaoIss tipo, NaturezaTributacaoIss natureza, int municipioEmpresa)
        {
            if (natureza != NaturezaTributacaoIss.Tributavel)
                return ((int)TipoTributacaoIss.NaoTributavel).ToString("00");

            if (tipo == TipoTributacaoIss.TributavelDentroMunicipio && municipioEmpresa <= 0)
                tipo = TipoTributacaoIss.TributavelForaMunicipio;

            return ((int)tipo).ToString("00");
        }

        /// <summary>
        /// The IPI taxation letter by CST (entries 00 to 49, exits 50 to 99): T taxed, Z zero rate,
        /// I exempt, N not taxed, M immune, S suspended, O other. Empty when there is no CST.
        /// </summary>
        public static string ObterTributacaoIpi(string cstIpi)
        {
            if (!int.TryParse(cstIpi, out var cst))
                return string.Empty;

            switch (cst % 50)
            {
                case 0: return "T";
                case 1: return "Z";
                case 2: return "I";
                case 3: return "N";
                case 4: return "M";
                case 5: return "S";
                default: return "O";
            }
        }

        /// <summary>
        /// The tax-substitution type from the NF-e base modality (modBCST): 0 listed or maximum
        /// price, 1 negative list, 2 positive list, 3 neutral list, 4 added-value margin, 5 agenda
        /// price, 6 operation value; written as that code.
        /// </summary>
        public static string ObterTipoSubstituicao(int modalidadeBaseCalculoSt)
        {
            return modalidadeBaseCalculoSt.ToString();
        }

        /// <summary>
        /// The reference of the substitution base in one letter: T listed price, M added-value
        /// margin (and the lists, which take a margin), P agenda price, O operation value or other.
        /// </summary>
        public static string ObterReferenciaBaseCalculoSt(int modalidadeBaseCalculoSt)
        {
            switch (modalidadeBaseCalculoSt)
            {
                case 0: return "T";
                case 1:
                case 2:
                case 3:
                case 4: return "M";
                case 5: return "P";
                default: return "O";
            }
        }
    }
}
