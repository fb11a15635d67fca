/*
 * Builds the TipoCadastroPessoaConversao for a pessoa from what its TiposCadastrosPessoas list
 * contains. Only TipoPessoa.Juridica takes the juridica path; any other value, not just Fisica, is
 * handled as fisica.
 */
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Types;
using System;

namespace TalriBex.FrameworkSmall.Projections.Pessoas.Validators
{
    public class ValidarTipoCadastro
    {
        public static TipoCadastroPessoaConversao ValidaTipoCadastro(Pessoa pessoa)
        {
            var tipoPessoa = pessoa.TipoPessoa;

            switch (tipoPessoa)
            {
                case Framework.Models.Enums.Pessoa.TipoPessoa.Juridica:
                    return ValidaTipoCadastroJuridica(pessoa);

                default:
                    return ValidaTipoCadastroFisica(pessoa);
            }
        }


        private static TipoCadastroPessoaConversao ValidaTipoCadastroFisica(Pessoa pessoa)
        {
            var tipoCadastroFisica = new TipoCadastroPessoaConversao();

            // The first four flags follow Cliente, Fornecedor, Transportadora and Vendedor
            // membership, and the other seven are always false, so a pessoa with an empty list
            // gets all false.
            tipoCadastroFisica.SetarFisica(
                pessoa.TiposCadastrosPessoas.Contains(TipoCadastroPessoa.Cliente),
                pessoa.TiposCadastrosPessoas.Contains(TipoCadastroPessoa.Fornecedor),
                pessoa.TiposCadastrosPessoas.Contains(TipoCadastroPessoa.Transportadora),
                pessoa.TiposCadastrosPessoas.Contains(TipoCadastroPessoa.Vendedor),
                false,
                false,
                false,
                false,
                false,
                false,
                false);

            return tipoCadastroFisica;
        }

        private static TipoCadastroPessoaConversao ValidaTipoCadastroJuridica(Pessoa pessoa)
        {            
            var tipoCadastroJuridica = new TipoCadastroPessoaConversao();

            // Vendedor is not checked on this path: a juridica pessoa tagged Cliente and Vendedor
            // yields true, false, false, false, false.
            tipoCadastroJuridica.SetarJuridica(
             pessoa.TiposCadastrosPessoas.Contains(TipoCadastroPessoa.Cliente),
             pessoa.TiposCadastrosPessoas.Contains(TipoCadastroPessoa.Fornecedor),
             pessoa.TiposCadastrosPessoas.Contains(TipoCadastroPessoa.Transportadora),
             false,
             false);

            return tipoCadastroJuridica;
        }
    }
}
