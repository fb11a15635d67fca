/*
 * Declares, inside the partial ZpmBase class that derives from EcfDefault, a protected enumeration
 * of register and status names, each paired through DescricaoAttribute with a text label. Only
 * ZpmBase and its subclasses can name these members. Each member has two separate identities: an
 * integer that comes from declaration order, and a label string that comes from its attribute.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Criptografia;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Zpm
{
    public partial class ZpmBase : EcfDefault
    {
        /// <summary>
        /// No member has an explicit value, so members are numbered by position from Ccf = 0
        /// through SemPapel = 74, seventy-five in all. Inserting or reordering a member changes the
        /// number of every member after it, which matters wherever those numbers are stored or
        /// compared.
        /// </summary>
        protected enum Registradores
        {
            /// <summary>
            /// Each attribute argument is the label for the member below it. Code that needs the
            /// label must read the attribute, because ToString on an enum value returns the member
            /// name, not this text.
            /// </summary>
            [DescricaoAttribute("CCF")]
            Ccf,

            /// <summary>
            /// Here the member name and the label differ: ToString gives "Ccd" while the attribute
            /// gives "CDC", so a lookup by one string will not match the other.
            /// </summary>
            [DescricaoAttribute("CDC")]
            Ccd,

            [DescricaoAttribute("COO")]
            Coo,

            [DescricaoAttribute("CRO")]
            Cro,

            [DescricaoAttribute("CRZ")]
            Crz,

            /// <summary>
            /// The label is shorter than the member name here: GrandeTotal carries "GT".
            /// </summary>
            [DescricaoAttribute("GT")]
            GrandeTotal,

            [DescricaoAttribute("GNF")]
            Gnf,

            [DescricaoAttribute("GRG")]
            Grg,

            [DescricaoAttribute("CON")]
            Con,

            [DescricaoAttribute("CER")]
            Cer,

            /// <summary>
            /// From here on, most labels are spelled-out words rather than short codes. Several
            /// keep uppercase parts such as "ICMS", "ISSQN", "SW" and "ECF" where the member names
            /// use Icms, Issqn, Sw and Ecf, so a case-sensitive comparison of name against label
            /// fails.
            /// </summary>
            [DescricaoAttribute("DataAbertura")]
            DataAbertura,

            [DescricaoAttribute("ContadorDocUltimoItemVendido")]
            ContadorDocUltimoItemVendido,

            [DescricaoAttribute("TotalDocLiquido")]
            TotalDocLiquido,

            [DescricaoAttribute("TotalDocTroco")]
            TotalDocTroco,

            [DescricaoAttribute("TotalDiaAcrescimos")]
            TotalDiaAcrescimos,

            [DescricaoAttribute("TotalDiaAcrescimosNaoFiscais")]
            TotalDiaAcrescimosNaoFiscais,

            [DescricaoAttribute("TotalDiaCancelamentosICMS")]
            TotalDiaCancelamentosIcms,

            [DescricaoAttribute("TotalDiaCancelamentosISSQN")]
            TotalDiaCancelamentosIssqn,

            [DescricaoAttribute("TotalDiaCancelamentosNaoFiscais")]
            TotalDiaCancelamentosNaoFiscais,

            [DescricaoAttribute("TotalDiaDescontos")]
            TotalDiaDescontos,

            [DescricaoAttribute("TotalDiaDescontosNaoFiscais")]
            TotalDiaDescontosNaoFiscais,

            [DescricaoAttribute("TotalDiaVendaBruta")]
            TotalDiaVendaBruta,

            [DescricaoAttribute("TotalDiaValorAliquota")]
            TotalDiaValorAliquota,

            [DescricaoAttribute("TotalDiaIsencaoICMS")]
            TotalDiaIsencaoIcms,

            [DescricaoAttribute("TotalDiaIsencaoISSQN")]
            TotalDiaIsencaoIssqn,

            [DescricaoAttribute("TotalDiaNaoTributadoICMS")]
            TotalDiaNaoTributadoIcms,

            [DescricaoAttribute("TotalDiaNaoTributadoISSQN")]
            TotalDiaNaoTributadoIssqn,

            [DescricaoAttribute("TotalDiaSubstituicaoTributariaICMS")]
            TotalDiaSubstituicaoTributariaIcms,

            [DescricaoAttribute("TotalDiaSubstituicaoTributariaISSQN")]
            TotalDiaSubstituicaoTributariaIssqn,

            [DescricaoAttribute("TotalDiaNaoFiscal")]
            TotalDiaNaoFiscal,

            [DescricaoAttribute("TotalDiaMeioPagamento")]
            TotalDiaMeioPagamento,

            [DescricaoAttribute("TotalDiaDinheiro")]
            TotalDiaDinheiro,

            [DescricaoAttribute("VersaoSW")]
            VersaoSw,

            [DescricaoAttribute("Modelo")]
            Modelo,

            [DescricaoAttribute("ECF")]
            Ecf,

            [DescricaoAttribute("NumeroSerieECF")]
            NumeroSerieEcf,

            [DescricaoAttribute("ContadorProprietarios")]
            ContadorProprietarios,

            [DescricaoAttribute("TipoECF")]
            TipoEcf,

            [DescricaoAttribute("SensorPoucoPapel")]
            SensorPoucoPapel,

            [DescricaoAttribute("Indicadores")]
            Indicadores,

            [DescricaoAttribute("DiaAberto")]
            DiaAberto,

            [DescricaoAttribute("DiaFechado")]
            DiaFechado,

            [DescricaoAttribute("TipoDocEmEmissao")]
            TipoDocEmEmissao,

            [DescricaoAttribute("EstadoFiscal")]
            EstadoFiscal,

            [DescricaoAttribute("SensorGaveta")]
            SensorGaveta,

            [DescricaoAttribute("Data")]
            Data,

            [DescricaoAttribute("Hora")]
            Hora,

            [DescricaoAttribute("DadosUltimaReducaoZ")]
            DadosUltimaReducaoZ,

            [DescricaoAttribute("DataReducao")]
            DataReducao,

            [DescricaoAttribute("HoraReducao")]
            HoraReducao,

            [DescricaoAttribute("VendaBrutaReducao")]
            VendaBrutaReducao,

            [DescricaoAttribute("TotalAliquotaF1Reducao")]
            TotalAliquotaF1Reducao,

            [DescricaoAttribute("TotalAliquotaN1Reducao")]
            TotalAliquotaN1Reducao,

            [DescricaoAttribute("TotalAliquotaI1Reducao")]
            TotalAliquotaI1Reducao,

            [DescricaoAttribute("TotalAliquotaFS1Reducao")]
            TotalAliquotaFS1Reducao,

            [DescricaoAttribute("TotalAliquotaNS1Reducao")]
            TotalAliquotaNS1Reducao,

            [DescricaoAttribute("TotalAliquotaIS1Reducao")]
            TotalAliquotaIS1Reducao,

            /// <summary>
            /// The numbered TotalAliquotaNNReducao members run from 00 to 15 as sixteen consecutive
            /// values, 57 through 72. Slot n is therefore 57 + n, for example 09 is 66, but only
            /// while no member is inserted above them.
            /// </summary>
            [DescricaoAttribute("TotalAliquota00Reducao")]
            TotalAliquota00Reducao,

            [DescricaoAttribute("TotalAliquota01Reducao")]
            TotalAliquota01Reducao,

            [DescricaoAttribute("TotalAliquota02Reducao")]
            TotalAliquota02Reducao,

            [DescricaoAttribute("TotalAliquota03Reducao")]
            TotalAliquota03Reducao,

            [DescricaoAttribute("TotalAliquota04Reducao")]
            TotalAliquota04Reducao,

            [DescricaoAttribute("TotalAliquota05Reducao")]
            TotalAliquota05Reducao,

            [DescricaoAttribute("TotalAliquota06Reducao")]
            TotalAliquota06Reducao,

            [DescricaoAttribute("TotalAliquota07Reducao")]
            TotalAliquota07Reducao,

            [DescricaoAttribute("TotalAliquota08Reducao")]
            TotalAliquota08Reducao,

            [DescricaoAttribute("TotalAliquota09Reducao")]
            TotalAliquota09Reducao,

            [DescricaoAttribute("TotalAliquota10Reducao")]
            TotalAliquota10Reducao,

            [DescricaoAttribute("TotalAliquota11Reducao")]
            TotalAliquota11Reducao,

            [DescricaoAttribute("TotalAliquota12Reducao")]
            TotalAliquota12Reducao,

            [DescricaoAttribute("TotalAliquota13Reducao")]
            TotalAliquota13Reducao,

            [DescricaoAttribute("TotalAliquota14Reducao")]
            TotalAliquota14Reducao,

            [DescricaoAttribute("TotalAliquota15Reducao")]
            TotalAliquota15Reducao,

            [DescricaoAttribute("ContadorReinicioReducao")]
            ContadorReinicioReducao,

            /// <summary>
            /// SemPapel is the last member, with value 74. The trailing comma is legal in C# and
            /// lets a member be appended without editing this line, and appending at the end is the
            /// only change that keeps every existing number.
            /// </summary>
            [DescricaoAttribute("SemPapel")]
            SemPapel,
        }
    }
}
