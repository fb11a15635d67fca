/*
 * Converts source Pessoa records into PessoaConversao objects and returns them ordered by Id. Each
 * record is built in the static field _pessoaConversao. The constructor receives the cadastro
 * flags from ValidarTipoCadastro, then fixed defaults are set, then the fisica or juridica
 * sections, documents, address, phones and e-mail, and the object is validated last. Every helper
 * writes into whatever instance the field holds at that moment, so the field must be assigned
 * before any helper runs. A failure anywhere is logged with the source record and rethrown with
 * the person's code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.ServicesSic.Objects.Pessoas;
using TalriBex.FrameworkSic.Projections;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Pessoas;

namespace TalriBex.FrameworkSic.Projections
{
    public static class PessoaProjection
    {
        static PessoaConversao _pessoaConversao;

        public static IEnumerable<PessoaConversao> ProjectListModelAsConversao(this IEnumerable<Pessoa> pessoas)
        {
            // ToList runs every conversion right away, so one failing record stops the whole call.
            // Sorting uses the Id set from Cli_idinterno, so inputs with ids 7 and 3 come out as
            // 3, 7.
            return pessoas.Select(ProjectModelAsConversao).OrderBy(p => p.Id).ToList();
        }
        private static PessoaConversao ProjectModelAsConversao(this Pessoa pessoa)
        {
            try
            {
                var tipoPessoaConversao = new TipoPessoaConversao(pessoa.TipoPessoa);
                var tipoCadastroPessoaConversao = ValidarTipoCadastro.ValidaTipoCadastro(pessoa);
                // The helpers below read this field instead of taking the object as a parameter,
                // so it must be assigned before they are called.
                _pessoaConversao = new PessoaConversao(pessoa.Classificacao, tipoPessoaConversao, tipoCadastroPessoaConversao);
                // A failed conversion of Cli_idinterno ends up in the catch below, like any other
                // exception here.
                _pessoaConversao.SetarId(Convert.ToInt32(pessoa.Cli_idinterno));
                _pessoaConversao.SetarAtivo(true);
                _pessoaConversao.SetarNome(pessoa.Cli_nome);
                _pessoaConversao.SetarObservacao(pessoa.Cli_observacao);
                // The cliente and fornecedor sections get DateTime.MinValue and zeros, because
                // nothing in the source record is mapped to them.
                _pessoaConversao.SetarPessoaCliente(new DateTime(), 0, 0, 0);
                _pessoaConversao.SetarPessoaFornecedor(new DateTime());
                _pessoaConversao.SetarPessoaTransportadora();

                // Both flags are checked separately: if both are true, both sections are filled,
                // and if neither is true, neither is.
                if (tipoPessoaConversao.Fisica)
                {
                    ProjectPessoaFisicaModelAsConversao(pessoa);
                }
                if (tipoPessoaConversao.Juridica)
                {
                    ProjectPessoaJuridicaModelAsConversao(pessoa);
                }
                ProjectPessoaDocumentosModelAsConversao(pessoa);
                ProjectPessoaEnderecosModelAsConversao(pessoa);
                ProjectPessoaTelefonesModelAsConversao(pessoa);
                ProjectPessoaEnderecosEletronicosModelAsConversao(pessoa);

                // Validation runs only after every section is set, so it sees the finished object.
                _pessoaConversao.ValidarPessoaConversao();

                return _pessoaConversao;
            }
            catch (Exception exc)
            {
                ErrorInfo.GerarLog(pessoa);
                // The message gets the person's code appended, for example "msg - Código Pessoa -
                // 42". The new exception carries the caught exception's InnerException, not the
                // caught exception itself.
                throw new Exception($"{exc.Message} - Código Pessoa - {pessoa.Cli_codigo}", exc.InnerException);
            }
        }

        private static void ProjectPessoaFisicaModelAsConversao(Pessoa pessoa)
        {
            // Only the birth date comes from the source; the other fields are empty strings or 0.
            _pessoaConversao.SetarPessoaFisica(
                string.Empty,
                string.Empty,
                pessoa.Cli_datanasc,
                string.Empty,
                string.Empty,
                string.Empty,
                0);
        }
        private static void ProjectPessoaJuridicaModelAsConversao(Pessoa pessoa)
        {
            _pessoaConversao.SetarPessoaJuridica(pessoa.Cli_nfantasia, string.Empty);
        }
        private static void ProjectPessoaDocumentosModelAsConversao(Pessoa pessoa)
        {
            _pessoaConversao.SetarPessoaDocumentoCnpj(pessoa.Cnpj);
            _pessoaConversao.SetarPessoaDocumentoCpf(pessoa.Cpf);
            _pessoaConversao.SetarPessoaDocumentoIe(pessoa.Ie, string.Empty);
            _pessoaConversao.SetarPessoaDocumentoRg(pessoa.Rg, new DateTime(), string.Empty, string.Empty);
            _pessoaConversao.SetarPessoaDocumentoEstrangeiro(string.Empty);
        }
        private static void ProjectPessoaEnderecosModelAsConversao(Pessoa pessoa)
        {
            // Blank or whitespace-only street and neighbourhood values become "N/D". If either one
            // is null, Trim throws, and the exception goes to the caller's catch. The last
            // argument, 1058, is passed as a fixed value.
            _pessoaConversao.SetarPessoaEnderecoPrincipal(false, string.Empty, pessoa.Cli_cep.ApenasNumeros(), string.IsNullOrEmpty(pessoa.Cli_endereco.Trim()) ? "N/D" : pessoa.Cli_endereco, pessoa.Cli_endnum, string.Empty, string.IsNullOrEmpty(pessoa.Cli_bairro.Trim()) ? "N/D" : pessoa.Cli_bairro, pessoa.Cli_codmun, 1058);

        }
        private static void ProjectPessoaTelefonesModelAsConversao(Pessoa pessoa)
        {
            // Each of the three phones takes only the number from the source; its other three
            // fields are empty.
            _pessoaConversao.SetarPessoaTelefonePrincipal(pessoa.Cli_fone, string.Empty, string.Empty, string.Empty);
            _pessoaConversao.SetarPessoaTelefoneComercial(pessoa.Cli_fonetrabalho, string.Empty, string.Empty, string.Empty);
            _pessoaConversao.SetarPessoaTelefoneCelular(pessoa.Cli_celular, string.Empty, string.Empty, string.Empty);
        }
        private static void ProjectPessoaEnderecosEletronicosModelAsConversao(Pessoa pessoa)
        {
            _pessoaConversao.SetarPessoaEmailPrincipal(pessoa.Cli_email);
        }
    }
    public class ValidarTipoCadastro
    {
        /// <summary>
        /// Any TipoPessoa other than PessoaJuridica, including unexpected values, is treated as
        /// fisica.
        /// </summary>
        public static TipoCadastroPessoaConversao ValidaTipoCadastro(Pessoa pessoa)
        {
            if (pessoa.TipoPessoa == Framework.Models.Enums.Pessoa.TipoPessoa.PessoaJuridica)
                return ValidaTipoCadastroJuridica(pessoa);
            return ValidaTipoCadastroFisica(pessoa);
        }
        private static TipoCadastroPessoaConversao ValidaTipoCadastroFisica(Pessoa pessoa)
        {
            var tipoCadastroPessoa = new TipoCadastroPessoaConversao();
            // Only the cliente and fornecedor flags come from the source; the nine remaining flags
            // are always false.
            tipoCadastroPessoa.SetarFisica(
                pessoa.IsCliente,
                pessoa.IsFornecedor,
                false,
                false,
                false,
                false,
                false,
                false,
                false,
                false,
                false
                );
            return tipoCadastroPessoa;
        }
        private static TipoCadastroPessoaConversao ValidaTipoCadastroJuridica(Pessoa pessoa)
        {
            var tipoCadastroPessoa = new TipoCadastroPessoaConversao();
            // Same rule for juridica: two flags from the source, and the three others false.
            tipoCadastroPessoa.SetarJuridica(
                pessoa.IsCliente,
                pessoa.IsFornecedor,
                false,
                false,
                false
                );
            return tipoCadastroPessoa;
        }
    }
}
