using TalriBex.Framework.Models.Cadastros.Pessoas;

namespace TalriBex.FrameworkG5.Projections.Pessoas.Validations
{
    /// <summary>
    /// Classe responsavel por fazer a conversao do <see cref="TipoCadastroPessoaConversao"/> g4 para o TipoPessoaConversao G5
    /// </summary>
    public class ValidarTipoPessoa
    {
        /// <summary>
        /// Derives the person type only from the TipoPessoa already set by the chosen Setar* call
        /// in ValidarTipoCadastro.
        /// </summary>
        public static TipoPessoaConversao ValidaTipoPessoa(TipoCadastroPessoaConversao tipoCadastroPessoa)
            => new TipoPessoaConversao(tipoCadastroPessoa.TipoPessoa);

    }
}
