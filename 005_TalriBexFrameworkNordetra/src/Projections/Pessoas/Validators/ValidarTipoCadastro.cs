/*
 * Turns a person's list of registration types into a TipoCadastroPessoaConversao flag set. It uses
 * the company layout for TipoPessoa.Juridica and the individual layout for every other person
 * type. Each flag is true when the matching TipoCadastroPessoa value appears in
 * pessoa.TiposCadastro, and slots with no source value are passed as false.
 */
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using TalriBex.ServiceNordetra.Types;
using System.Linq;

namespace TalriBex.FrameworkNordetra.Projections.Pessoas.Validators
{
    public class ValidarTipoCadastro
    {
        public static TipoCadastroPessoaConversao ValidaTipoCadastro(Pessoa pessoa)
        {
            var tipoPessoa = pessoa.TipoPessoa;

            // Any TipoPessoa other than Juridica, including unexpected values, falls through to
            // the individual path.
            switch ( tipoPessoa )
            {
                case TipoPessoa.Juridica:
                {
                    return ValidaTipoCadastroJuridica(pessoa);
                }

                default:
                {
                    return ValidaTipoCadastroFisica(pessoa);
                }
            }
        }

        private static TipoCadastroPessoaConversao ValidaTipoCadastroFisica(Pessoa pessoa)
        {
            var tipoCadastro = new TipoCadastroPessoaConversao();

            // Four flags come from the list and seven are false. For example, TiposCadastro
            // {Cliente, Fornecedor} gives false, false, true, true, followed by seven false
            // values.
            tipoCadastro.SetarFisica
            (
                pessoa.TiposCadastro.Contains(TipoCadastroPessoa.PessoaFisica),
                pessoa.TiposCadastro.Contains(TipoCadastroPessoa.PessoaJuridica),
                pessoa.TiposCadastro.Contains(TipoCadastroPessoa.Cliente),
                pessoa.TiposCadastro.Contains(TipoCadastroPessoa.Fornecedor),
                false,
                false,
                false,
                false,
                false,
                false,
                false
            );

            return tipoCadastro;
        }

        private static TipoCadastroPessoaConversao ValidaTipoCadastroJuridica(Pessoa pessoa)
        {
            var tipoCadastro = new TipoCadastroPessoaConversao();

            // Only the PessoaFisica and PessoaJuridica entries are read here, so a company's
            // Cliente or Fornecedor entries do not reach this object.
            tipoCadastro.SetarJuridica
            (
                pessoa.TiposCadastro.Contains(TipoCadastroPessoa.PessoaFisica),
                pessoa.TiposCadastro.Contains(TipoCadastroPessoa.PessoaJuridica),
                false,
                false,
                false
            );

            return tipoCadastro;
        }
    }
}
