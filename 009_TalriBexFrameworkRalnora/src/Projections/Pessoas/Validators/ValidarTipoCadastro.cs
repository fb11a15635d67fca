/*
 * Derives a TipoCadastroPessoaConversao from a person's TiposCadastro, building either a physical
 * or a legal registration depending on TipoPessoa. Each flag is a membership test on
 * TiposCadastro, and the remaining setter slots are filled with false.
 */
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.ServiceRalnora.Objects.Pessoas;
using TalriBex.ServiceRalnora.Types;

namespace TalriBex.FrameworkRalnora.Projections.Pessoas.Validators
{
    public class ValidarTipoCadastro
    {
        /// <summary>
        /// Only TipoPessoa.Juridica takes the legal-entity path; every other value, including
        /// unrecognised ones, is handled as a natural person.
        /// </summary>
        public static TipoCadastroPessoaConversao ValidaTipoCadastro(Pessoa pessoa)
        {
            var tipoPessoa = pessoa.TipoPessoa;

            switch (tipoPessoa)
            {
                case TipoPessoa.Juridica:
                    return ValidaTipoCadastroJuridica(pessoa);
                default:
                    return ValidaTipoCadastroFisica(pessoa);
            }
        }

        private static TipoCadastroPessoaConversao ValidaTipoCadastroFisica(Pessoa pessoa)
        {
            var tipoCadastroPessoaConversao = new TipoCadastroPessoaConversao();

            // Five flags come from TiposCadastro, in the order Transportadora, Fornecedor,
            // Funcionario, Vendedor, Tecnico; the six trailing slots are always false.
            tipoCadastroPessoaConversao.SetarFisica(
                pessoa.TiposCadastro.Contains(TipoCadastroPessoa.Transportadora),
                pessoa.TiposCadastro.Contains(TipoCadastroPessoa.Fornecedor),
                pessoa.TiposCadastro.Contains(TipoCadastroPessoa.Funcionario),
                pessoa.TiposCadastro.Contains(TipoCadastroPessoa.Vendedor),
                pessoa.TiposCadastro.Contains(TipoCadastroPessoa.Tecnico),
                false,
                false,
                false,
                false,
                false,
                false);
            
            return tipoCadastroPessoaConversao;
        }

        private static TipoCadastroPessoaConversao ValidaTipoCadastroJuridica(Pessoa pessoa)
        {
            var tipoCadastroPessoaConversao = new TipoCadastroPessoaConversao();

            // Only Transportadora, Fornecedor and Funcionario are read here, and the last two
            // slots are always false, so Vendedor or Tecnico in TiposCadastro has no effect on
            // this path: {Fornecedor, Vendedor} yields true only in the second slot.
            tipoCadastroPessoaConversao.SetarJuridica(
                pessoa.TiposCadastro.Contains(TipoCadastroPessoa.Transportadora),
                pessoa.TiposCadastro.Contains(TipoCadastroPessoa.Fornecedor),
                pessoa.TiposCadastro.Contains(TipoCadastroPessoa.Funcionario),
                false,
                false);

            return tipoCadastroPessoaConversao;
        }
    }
}
