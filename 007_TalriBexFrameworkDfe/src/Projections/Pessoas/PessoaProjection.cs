/*
 * Turns Pessoa records into PessoaConversao objects ordered by Id. For each person,
 * ValidarTipoCadastro first derives the registration type, which also feeds the person-type
 * object. The setters then fill identity, role, document and address data. ValidarPessoaConversao
 * runs last, after every part is set. Any failure is logged with the person and rethrown with the
 * person's Id in the message.
 */
namespace TalriBex.FrameworkDfe.Projections.Pessoas
{
    using System;
    using Framework.Errors;
    using TalriBex.FrameworkDfe.Projections.Pessoas.Validations;
    using Framework.Helpers;
    using Framework.Models.Cadastros.Pessoas;
    using ServiceDfe.Objects.Pessoas;
    using System.Collections.Generic;
    using System.Linq;

    public static class PessoaProjection
    {
        /// <summary>
        /// Holds the most recently projected person. Every call overwrites it, and it is shared by
        /// all callers of this static class.
        /// </summary>
        static PessoaConversao _pessoaConversao;

        public static IEnumerable<PessoaConversao> ProjectListModelAsConversao(this IEnumerable<Pessoa> pessoas)
        {
            // Sorting runs after conversion, on the converted Id, so Ids 7, 3, 5 come out as 3, 5,
            // 7. ToList forces every conversion, and any exception, to happen inside this call.
            return pessoas.Select(ProjectModelAsConversao)
                .OrderBy(p=>p.Id)
                .ToList();
        }

        static PessoaConversao ProjectModelAsConversao(this Pessoa pessoa)
        {
            try
            {
                var tipoCadastro = ValidarTipoCadastro.ValidaTipoCadastro(pessoa);
                var tipoPessoa = new TipoPessoaConversao(tipoCadastro.TipoPessoa);
                _pessoaConversao = new PessoaConversao(pessoa.TipoClassificacao, tipoPessoa, tipoCadastro);
                _pessoaConversao.SetarId(pessoa.Id);
                _pessoaConversao.SetarAtivo(pessoa.Ativo);
                _pessoaConversao.SetarNome(pessoa.Nome);
                _pessoaConversao.SetarPessoaCliente(DateTime.MinValue, 0, 0, 0);
                _pessoaConversao.SetarPessoaFornecedor(DateTime.MinValue);
                _pessoaConversao.SetarPessoaTransportadora();
                // The Fisica and Juridica flags are checked independently. The physical-person
                // part gets only empty strings, DateTime.MinValue and zero.
                if (tipoPessoa.Fisica) _pessoaConversao.SetarPessoaFisica(string.Empty, string.Empty, DateTime.MinValue, string.Empty, string.Empty, string.Empty, 0);
                // A trade name that is null or empty falls back to Nome.
                if (tipoPessoa.Juridica) _pessoaConversao.SetarPessoaJuridica(pessoa.NomeFantasia.IsNotNullOrEmpty() ? pessoa.NomeFantasia : pessoa.Nome, string.Empty);
                // The CPF, CNPJ, IE and foreign document are set whatever the person type is.
                _pessoaConversao.SetarPessoaDocumentoCpf(pessoa.Cpf);
                _pessoaConversao.SetarPessoaDocumentoCnpj(pessoa.Cnpj);
                _pessoaConversao.SetarPessoaDocumentoIe(pessoa.Ie, string.Empty);
                _pessoaConversao.SetarPessoaDocumentoEstrangeiro(pessoa.IdEstrangeiro);
                _pessoaConversao.SetarPessoaEnderecoPrincipal(false, string.Empty, pessoa.Cep, pessoa.Logradouro, pessoa.Numero,
                    pessoa.Complemento, pessoa.Bairro, pessoa.CodigoIbgeMunicipio, pessoa.CodigoBacenPais);
                _pessoaConversao.ValidarPessoaConversao();
                return _pessoaConversao;              
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(pessoa);
                // The new exception keeps the original message with the Id appended. It takes
                // ex.InnerException as its inner exception, not ex itself.
                throw new Exception($"{ex.Message} - Id Pessoa - {pessoa.Id}", ex.InnerException);
            }
        }
    }
}
