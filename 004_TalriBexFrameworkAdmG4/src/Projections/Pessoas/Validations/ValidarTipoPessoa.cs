/*
 * Builds a TipoPessoaConversao from the TipoPessoa already held by the registration-type result.
 */
using TalriBex.Framework.Models.Cadastros.Pessoas;

namespace TalriBex.FrameworkAdmG4.Projections.Pessoas.Validations
{
    public class ValidarTipoPessoa
    {
        public static TipoPessoaConversao ValidaTipoPessoa(TipoCadastroPessoaConversao tipoCadastroPessoa)
            =>
                new TipoPessoaConversao(tipoCadastroPessoa.TipoPessoa);
    }
}
