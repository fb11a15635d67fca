/*
 * Apuration forms numbered 1 and 2; there is no 0 member, so default(FormaApuracao) names neither
 * form.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types
{
    public enum FormaApuracao
    {
        [DescricaoAttribute("Livro Caixa")]
        LivroCaixa = 1,

        [DescricaoAttribute("Apuração do lucro pelo disposto no art. 5º da Lei nº 8.023, de 1990")]
        ApuracaoLucroLei8023 = 2
    }
}
