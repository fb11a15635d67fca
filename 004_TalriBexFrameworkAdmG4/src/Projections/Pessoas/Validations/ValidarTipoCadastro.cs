/*
 * Builds a TipoCadastroPessoaConversao from the person's type and from which role objects are
 * non-null.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.FrameworkAdmG4.Projections.Pessoas.Validations
{
    public class ValidarTipoCadastro
    {
        public static TipoCadastroPessoaConversao ValidaTipoCadastro(Pessoa pessoa)
        {
            // TipoPessoa.Juridica and TipoPessoa.Estrangeira get their own handlers. Every other
            // value, including Fisica, goes to the physical-person path.
            switch (pessoa.TipoPessoa)
            {
                case TipoPessoa.Juridica:
                    return ValidaTipoCadastroJuridica(pessoa);
                case TipoPessoa.Estrangeira:
                    return ValidaTipoCadastroEstrangeira(pessoa);
                default:
                    return ValidaTipoCadastroFisica(pessoa);
            }
        }

        private static TipoCadastroPessoaConversao ValidaTipoCadastroFisica(Pessoa pessoa)
        {
            var tipoCadastroPessoaConversao = new TipoCadastroPessoaConversao();
            // Physical persons check all six roles: client, supplier, carrier, seller, technician
            // and accountant. Each flag is simply whether that object is non-null.
            tipoCadastroPessoaConversao.SetarFisica(pessoa.Cliente.IsNotNull(), pessoa.Fornecedor.IsNotNull(),
                pessoa.Transporte.IsNotNull(), pessoa.Vendedor.IsNotNull(),
                pessoa.Tecnico.IsNotNull(), pessoa.Contabilista.IsNotNull());
            return tipoCadastroPessoaConversao;
        }

        private static TipoCadastroPessoaConversao ValidaTipoCadastroJuridica(Pessoa pessoa)
        {
            var tipoCadastroPessoaConversao = new TipoCadastroPessoaConversao();
            // Only client, supplier and carrier are passed. A non-null Vendedor, Tecnico or
            // Contabilista does not affect the result here.
            tipoCadastroPessoaConversao.SetarJuridica(pessoa.Cliente.IsNotNull(), pessoa.Fornecedor.IsNotNull(),
                pessoa.Transporte.IsNotNull());
            return tipoCadastroPessoaConversao;
        }

        private static TipoCadastroPessoaConversao ValidaTipoCadastroEstrangeira(Pessoa pessoa)
        {
            var tipoCadastroPessoaConversao = new TipoCadastroPessoaConversao();
            // This mirrors the legal-entity case and uses the same three roles.
            tipoCadastroPessoaConversao.SetarEstrangeira(pessoa.Cliente.IsNotNull(), pessoa.Fornecedor.IsNotNull(),
                pessoa.Transporte.IsNotNull());
            return tipoCadastroPessoaConversao;
        }
    }
}
