/*
 * Builds the registration-type object for a Pessoa by branching on its person type. Each branch
 * copies the client, supplier and carrier flags into the matching setter. Each branch creates and
 * returns a fresh TipoCadastroPessoaConversao, so no state is kept between calls.
 */
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.ServiceDfe.Objects.Pessoas;

namespace TalriBex.FrameworkDfe.Projections.Pessoas.Validations
{
    public class ValidarTipoCadastro
    {
        public static TipoCadastroPessoaConversao ValidaTipoCadastro(Pessoa pessoa)
        {
            // Any TipoPessoa value other than Juridica or Estrangeira, including values outside
            // these cases, is handled as Fisica.
            switch (pessoa.TipoPessoa)
            {
                case TipoPessoa.Fisica:
                    return ValidaTipoCadastroFisica(pessoa.TipoCadastro);
                case TipoPessoa.Juridica:
                    return ValidaTipoCadastroJuridica(pessoa.TipoCadastro);
                case TipoPessoa.Estrangeira:
                    return ValidaTipoCadastroEstrangeira(pessoa.TipoCadastro);
                default:
                    return ValidaTipoCadastroFisica(pessoa.TipoCadastro);
            }
        }

        static TipoCadastroPessoaConversao ValidaTipoCadastroFisica(TipoCadastroPessoa tipoCadastro)
        {
            var tipoCadastroConversao = new TipoCadastroPessoaConversao();
            // Only the three role flags come from the input. The remaining eight arguments are
            // always false.
            tipoCadastroConversao.SetarFisica(tipoCadastro.Cliente, tipoCadastro.Fornecedor, tipoCadastro.Transportadora, false, false, false, false, false, false, false, false);
            return tipoCadastroConversao;
        }

        static TipoCadastroPessoaConversao ValidaTipoCadastroJuridica(TipoCadastroPessoa tipoCadastro)
        {
            var tipoCadastroConversao = new TipoCadastroPessoaConversao();
            // The same three role flags are passed, and the two extra arguments are fixed at
            // false.
            tipoCadastroConversao.SetarJuridica(tipoCadastro.Cliente, tipoCadastro.Fornecedor, tipoCadastro.Transportadora, false, false);
            return tipoCadastroConversao;
        }

        static TipoCadastroPessoaConversao ValidaTipoCadastroEstrangeira(TipoCadastroPessoa tipoCadastro)
        {
            var tipoCadastroConversao = new TipoCadastroPessoaConversao();
            // The foreign-person setter takes only the three role flags, with no extra arguments.
            tipoCadastroConversao.SetarEstrangeira(tipoCadastro.Cliente, tipoCadastro.Fornecedor, tipoCadastro.Transportadora);
            return tipoCadastroConversao;
        }
    }
}
