/*
 * Builds the registration-type flags for a person. Legal persons use SetarJuridica and any other
 * type uses SetarFisica. In both cases only client, supplier and representative are read from
 * TiposCadastro; the other roles are always false.
 */
using TalriBex.ServiceDbf.Objects.Pessoas;
using TalriBex.ServiceDbf.Enums;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.FrameworkDbf.Projections.Pessoas.Validators
{
    public class ValidarTipoCadastro
    {
        public static TipoCadastroPessoaConversao ValidaTipoCadastro(PessoaCompleta pessoa)
        {
            // The numeric type is cast to TipoPessoa. Any value other than Juridica, including one
            // outside the enum, takes the physical person branch.
            var tipoPessoa = (TipoPessoa)pessoa.TipoPessoa;
            return tipoPessoa == TipoPessoa.Juridica ? 
                ValidaTipoCadastroJuridica(pessoa) : 
                ValidaTipoCadastroFisica(pessoa);
        }

        private static TipoCadastroPessoaConversao ValidaTipoCadastroFisica(PessoaCompleta pessoa)
        {
            var tipoCadastro = new TipoCadastroPessoaConversao();
            // For example, TiposCadastro holding Cliente and Representante gives cliente and
            // representante true and fornecedor false.
            tipoCadastro.SetarFisica(
                    cliente: pessoa.TiposCadastro.Contains(TipoCadastroPessoa.Cliente),
                    fornecedor: pessoa.TiposCadastro.Contains(TipoCadastroPessoa.Fornecedor),
                    representante: pessoa.TiposCadastro.Contains(TipoCadastroPessoa.Representante),
                    transportadora: false,
                    contador: false,
                    funcionario: false,
                    medico: false,
                    laboratorio: false,
                    veterinario: false,
                    universidade: false,
                    escola: false);

            return tipoCadastro;
        }

        private static TipoCadastroPessoaConversao ValidaTipoCadastroJuridica(PessoaCompleta pessoa)
        {
            var tipoCadastro = new TipoCadastroPessoaConversao();
            tipoCadastro.SetarJuridica(
                    cliente: pessoa.TiposCadastro.Contains(TipoCadastroPessoa.Cliente),
                    fornecedor: pessoa.TiposCadastro.Contains(TipoCadastroPessoa.Fornecedor),
                    representante: pessoa.TiposCadastro.Contains(TipoCadastroPessoa.Representante),
                    transportadora: false,
                    contador: false);
            
            return tipoCadastro;
        }
    }
}
