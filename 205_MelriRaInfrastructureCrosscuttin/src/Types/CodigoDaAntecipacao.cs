/*
 * Lists the anticipation codes; each member pairs an integer value with a separate one-character
 * Descricao text.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Types
{
    /// <summary>
    /// Integer values run 0 to 6, while the Descricao texts run "1" to "6" and then a single space,
    /// so for example IcmsPagoNaImportacao is 5 but carries "6".
    /// </summary>
    public enum CodigoDaAntecipacao
    {
        [Descricao("1")]
        PagamentoDeSubstituicaoEfetuadaPeloDestinatarioQuandoNaoEfetuadaOuEfetuadaAMenorPeloSubstituto = 0,
        [Descricao("2")]
        AntecipacaoTributariaEfetuadaPeloDestinatarioApenasComComplementacaoDoDiferencialDeAliquota = 1,
        [Descricao("3")]
        AntecipacaoTributariaComMvaEfetuadaPeloDestinatarioSemEncerrarAFaseDeTributacao = 2,
        [Descricao("4")]
        AntecipacaoTributariaComMvaEfetuadaPeloDestinatarioEncerrandoAFaseDeTributacao = 3,
        [Descricao("5")]
        SubstituicaoTributariaInternaMotivadaPorRegimeEspecialDeTributacao = 4,
        [Descricao("6")]
        IcmsPagoNaImportacao = 5,
        /// <summary>
        /// The last member's text is a single space.
        /// </summary>
        [Descricao(" ")]
        SubstituicaoTributariaInformadaPeloSubstitutoOuPeloSubstituidoQueNaoIncorraEmNenhumaDasSituacoesAnteriores = 6
    }
}
