/*
 * Converts PessoaCompleta records into PessoaConversao objects and returns them as a list sorted
 * by Id. ProjectModelAsConversao creates the target in the static field _pessoaConversao and sets
 * the common data. It then calls helpers for physical or legal person data, documents, address,
 * phones and e-mail, each writing into that same field. The finished object is validated before it
 * is returned; any failure is logged with the source record and rethrown with the person's name
 * added.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.ServiceDbf.Objects.Pessoas;
using TalriBex.FrameworkDbf.Projections.Pessoas.Validators;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;

namespace TalriBex.FrameworkDbf.Projections.Pessoas
{
    public static class PessoaProjection
    {
        /// <summary>
        /// Shared by ProjectModelAsConversao and its helpers. Each conversion replaces it, so the
        /// helpers must only run after it is assigned for the current person.
        /// </summary>
        private static PessoaConversao _pessoaConversao;

        public static IEnumerable<PessoaConversao> ProjectListModelAsConversao(this IEnumerable<PessoaCompleta> pessoas)
        {
            // ToList runs every conversion at once, so the first failing person stops the whole
            // list; the sort by Id happens after conversion.
            return pessoas.Select(ProjectModelAsConversao).OrderBy(p => p.Id).ToList();
        }

        private static PessoaConversao ProjectModelAsConversao(this PessoaCompleta pessoa)
        {
            try
            {
                var tipo = new TipoPessoaConversao(pessoa.TipoPessoa);
                // The client, supplier and representative flags come from the registration types,
                // as set in ValidarTipoCadastro.
                var tipoCadastro = ValidarTipoCadastro.ValidaTipoCadastro(pessoa);

                _pessoaConversao = new PessoaConversao(pessoa.Classificacao, tipo, tipoCadastro);

                _pessoaConversao.SetarId(pessoa.Id);
                _pessoaConversao.SetarAtivo(pessoa.Ativo);
                _pessoaConversao.SetarNome(pessoa.Nome);
                _pessoaConversao.SetarObservacao(pessoa.Observacao);
                // Client, supplier and carrier parts are set for every person, whatever the
                // registration types say.
                _pessoaConversao.SetarPessoaCliente(
                    dataUltimaCompraVenda: pessoa.DataUltimaVenda,
                    limiteCredito: pessoa.LimiteDeCredito);
                _pessoaConversao.SetarPessoaFornecedor(dataUltimaCompraVenda: pessoa.DataUltimaCompra);
                _pessoaConversao.SetarPessoaTransportadora();

                // The two checks are independent, so the type object alone decides which
                // person-specific data gets filled.
                if (tipo.Fisica) ProjectPessoaFisicaModelAsConversao(pessoa);

                if (tipo.Juridica) ProjectPessoaJuridicaModelAsConversao(pessoa);

                // Documents, address, phones and e-mail are optional. A null section is skipped
                // and its data stays unset.
                if (pessoa.Documento.IsNotNull()) ProjectPessoaDocumentosModelAsConversao(pessoa.Documento);

                if (pessoa.Endereco.IsNotNull()) ProjectPessoaEnderecosModelAsConversao(pessoa.Endereco);

                if (pessoa.Telefone.IsNotNull()) ProjectPessoaTelefonesModelAsConversao(pessoa.Telefone);

                if (pessoa.Email.IsNotNull()) ProjectPessoaEnderecosEletronicosModelAsConversao(pessoa.Email);

                // Validation runs after every section is set, so its exceptions reach the catch
                // below.
                _pessoaConversao.ValidarPessoaConversao();

                return _pessoaConversao;

            }
            catch (System.Exception exception)
            {
                ErrorInfo.GerarLog(pessoa);
                // The new message is the original one followed by " - Nome Pessoa - " and the
                // name. The inner exception passed on is the caught exception's own
                // InnerException.
                throw new System.Exception(string.Format("{0} - Nome Pessoa - {1}", exception.Message, pessoa.Nome), exception.InnerException);
            }

        }

        private static void ProjectPessoaFisicaModelAsConversao(PessoaCompleta pessoa)
        {
            // Sex is passed as the enum name, and nationality is always zero.
            _pessoaConversao.SetarPessoaFisica(
                    apelido: pessoa.Apelido,
                    nomeConjuge: pessoa.Conjuge,
                    dataNascimento: pessoa.DataNascimento,
                    sexo: pessoa.Sexo.GetNameEnum(),
                    nomePai: pessoa.NomePai,
                    nomeMae: pessoa.NomeMae,
                    nacionalidade: 0);
        }

        private static void ProjectPessoaJuridicaModelAsConversao(PessoaCompleta pessoa)
        {
            _pessoaConversao.SetarPessoaJuridica(
                    nomeFantasia: pessoa.NomeFantasia,
                    nomeResponsavel: pessoa.NomeResponsavel);
        }

        private static void ProjectPessoaDocumentosModelAsConversao(Documento documento)
        {
            _pessoaConversao.SetarPessoaDocumentoCpf(documento.Cpf);
            // The RG issue date is set to DateTime.MinValue and the parent names to empty strings,
            // and the state registration gets an empty second argument.
            _pessoaConversao.SetarPessoaDocumentoRg(
                    rg: documento.Rg,
                    emissao: System.DateTime.MinValue,
                    nomePai: string.Empty,
                    nomeMae: string.Empty);
            _pessoaConversao.SetarPessoaDocumentoCnpj(documento.Cnpj);
            _pessoaConversao.SetarPessoaDocumentoIe(documento.Ie, string.Empty);
        }

        private static void ProjectPessoaEnderecosModelAsConversao(Endereco endereco)
        {
            // The address is always passed with principal set to false and an empty reference.
            _pessoaConversao.SetarPessoaEnderecoPrincipal(
                    principal: false,
                    referencia: string.Empty,
                    cep: endereco.Cep,
                    endereco: endereco.Logradouro,
                    numero: endereco.Numero,
                    complemento: endereco.Complemento,
                    bairro: endereco.Bairro,
                    municipio: endereco.MunicipioCodigoIbge,
                    codigoBacenPais: endereco.PaisCodigoBacen);
        }

        private static void ProjectPessoaTelefonesModelAsConversao(Telefone telefone)
        {
            // The same contact goes to the main, mobile and fax entries, each with empty number
            // and extension arguments.
            _pessoaConversao.SetarPessoaTelefonePrincipal(
                    principal: telefone.Principal,
                    contato: telefone.Contato,
                    numero: string.Empty,
                    ramal: string.Empty);
            _pessoaConversao.SetarPessoaTelefoneCelular(
                celular: telefone.Celular,
                contato: telefone.Contato,
                numero: string.Empty,
                ramal: string.Empty);
            _pessoaConversao.SetarPessoaTelefoneFax(
                fax: telefone.Fax,
                contato: telefone.Contato,
                numero: string.Empty,
                ramal: string.Empty);
        }

        private static void ProjectPessoaEnderecosEletronicosModelAsConversao(Email email)
        {
            _pessoaConversao.SetarPessoaEmailPrincipal(endereco: email.Endereco);
        }
    }
}
