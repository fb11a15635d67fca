using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria
{
    /// <summary>
    /// An ICMS tax situation: a CST of the normal regime or a CSOSN of Simples Nacional, by its
    /// code.
    /// </summary>
    public interface ISituacaoTributaria
    {
        int Codigo { get; }

        string Descricao { get; }

        /// <summary>
        /// How the fiscal printer and the totals treat the item (taxed, exempt, not taxed, tax
        /// substitution).
        /// </summary>
        Tributacao Tipo { get; }

        /// <summary>
        /// This situation as a CST of the normal regime; null for a CSOSN.
        /// </summary>
        CSTICMS ToCSTICMS();

        /// <summary>
        /// This situation as a CSOSN of Simples Nacional; null for a CST.
        /// </summary>
        CSOSN ToCSOSN();

        /// <summary>
        /// The situation of the other regime that taxes the same way (a CST gives its CSOSN, a CSOSN its
        /// CST), used when a document of one regime is copied into the other.
        /// </summary>
        ISituacaoTributaria ObterSituacaoTributariaInversa();
    }
}
