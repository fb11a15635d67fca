/*
 * Anticipation codes valued 0 to 6 whose Description holds the code text rather than prose.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Each Description is one higher than the member's value: value 0 carries "1" and value 5
    /// carries "6". The last member, value 6, carries a single space, so code writing the
    /// Description text out emits a blank rather than a digit for it.
    /// </summary>
    public enum CodigoDaAntecipacao
    {
        [Description("1")]
        PagamentoDeSubstituicaoEfetuadaPeloDestinatarioQuandoNaoEfetuadaOuEfetuadaAMenorPeloSubstituto = 0,

        [Description("2")]
        AntecipacaoTributariaEfetuadaPeloDestinatarioApenasComComplementacaoDoDiferencialDeAliquota = 1,

        [Description("3")]
        AntecipacaoTributariaComMvaEfetuadaPeloDestinatarioSemEncerrarAFaseDeTributacao = 2,

        [Description("4")]
        AntecipacaoTributariaComMvaEfetuadaPeloDestinatarioEncerrandoAFaseDeTributacao = 3,

        [Description("5")]
        SubstituicaoTributariaInternaMotivadaPorRegimeEspecialDeTributacao = 4,

        [Description("6")]
        IcmsPagoNaImportacao = 5,

        [Description(" ")]
        SubstituicaoTributariaInformadaPeloSubstitutoOuPeloSubstituidoQueNaoIncorraEmNenhumaDasSituacoesAnteriores = 6
    }
}
