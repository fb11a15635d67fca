/*
 * Converts Pessoa records into PessoaConversao objects. For each person, the main method builds
 * the conversion into a static field, then calls helper methods that all write to that same field,
 * so they must run only after it is assigned and for one conversion at a time. The registration
 * type comes from ValidarTipoCadastro, and the object is validated after every section is filled.
 * Unlike the other projections here, a failure is logged and rethrown, so one bad person stops the
 * whole list.
 */
using System;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.FrameworkRalnora.Projections.Pessoas.Validators;
using TalriBex.ServiceRalnora.Objects.Pessoas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkRalnora.Projections.Pessoas
{
    public static class PessoaProjection
    {
        /// <summary>
        /// Holds the person currently being converted; each call to ProjectModelAsConversao
        /// replaces it, and the helpers below read it instead of taking it as a parameter.
        /// </summary>
        private static PessoaConversao _pessoaConversao;

        /// <summary>
        /// Results are sorted by Id after conversion, so the output order does not depend on the
        /// input order.
        /// </summary>
        public static IEnumerable<PessoaConversao> ProjectListModelAsConversao(this IEnumerable<Pessoa> pessoas)
            => pessoas.Select(ProjectModelAsConversao)
                .OrderBy(p => p.Id)
                .ToList();

        private static PessoaConversao ProjectModelAsConversao(this Pessoa pessoa)
        {
            try
            {
                var tipoPessoaConversao = new TipoPessoaConversao(pessoa.TipoPessoa);
                var tipoCadastroPessoaConversao = ValidarTipoCadastro.ValidaTipoCadastro(pessoa);

                _pessoaConversao = new PessoaConversao(pessoa.Classificacao, tipoPessoaConversao, tipoCadastroPessoaConversao);

                _pessoaConversao.SetarId(pessoa.Id);
                _pessoaConversao.SetarAtivo(pessoa.Ativo);
                _pessoaConversao.SetarNome(pessoa.Nome);
                _pessoaConversao.SetarObservacao(pessoa.Observacao);
                // Client, supplier and carrier sections are set for every person whatever the
                // registration type, with DateTime.MinValue as the date and zeros for the two
                // trailing client numbers.
                _pessoaConversao.SetarPessoaCliente(DateTime.MinValue, pessoa.LimiteDeCredito, 0, 0);
                _pessoaConversao.SetarPessoaFornecedor(DateTime.MinValue);
                _pessoaConversao.SetarPessoaTransportadora();

                // A commission goes to the seller section when TiposCadastro contains Vendedor;
                // any other person with a commission gets it as a technician, without the Codigo.
                if (pessoa.Comissao.IsNotNull())
                {
                    if (pessoa.TiposCadastro.Contains(ServiceRalnora.Types.TipoCadastroPessoa.Vendedor))
                        _pessoaConversao.SetarPessoaVendedor(pessoa.Comissao.Codigo, pessoa.Comissao.TipoComissao.GetNameEnum(), pessoa.Comissao.Percentual,
                            string.Empty, pessoa.Comissao.TipoBaseCalculoComissao.GetNameEnum());
                    else
                        _pessoaConversao.SetarPessoaTecnico(pessoa.Comissao.TipoComissao.GetNameEnum(), pessoa.Comissao.Percentual, string.Empty,
                            pessoa.Comissao.TipoBaseCalculoComissao.GetNameEnum());
                }

                // The two flags are checked independently, so the physical and legal sections are
                // each set only when the matching flag on TipoPessoaConversao is true.
                if (tipoPessoaConversao.Fisica)
                    ProjectPessoaFisicaModelAsConversao(pessoa);

                if (tipoPessoaConversao.Juridica)
                    ProjectPessoaJuridicaModelAsConversao(pessoa);

                // Document, phone and e-mail objects are used directly; a null one throws and ends
                // in the catch below.
                ProjectPessoaDocumentosModelAsConversao(pessoa.Documento);
                ProjectPessoaEnderecosModelAsConversao(pessoa.EnderecoPrincipal, pessoa.EnderecoCobranca);
                ProjectPessoaTelefonesModelAsConversao(pessoa.Telefone);
                ProjectPessoaEnderecosEletronicosModelAsConversao(pessoa.Email);

                // Runs last so validation sees every section set above.
                _pessoaConversao.ValidarPessoaConversao();

                return _pessoaConversao;
            }
            catch (Exception e)
            {
                // Logs the whole person, then rethrows with the Id appended: a message "X" for Id
                // 7 becomes "X - Id Pessoa - 7".
                ErrorInfo.GerarLog(pessoa);
                throw new Exception($"{e.Message} - Id Pessoa - {pessoa.Id}", e.InnerException);
            }
        }

        private static void ProjectPessoaFisicaModelAsConversao(Pessoa pessoa)
        {
            _pessoaConversao.SetarPessoaFisica(string.Empty, pessoa.Conjuge, pessoa.DataNascimento, pessoa.Sexo.GetNameEnum(),
                pessoa.NomePai, pessoa.NomeMae, 0);
        }

        private static void ProjectPessoaJuridicaModelAsConversao(Pessoa pessoa)
            => _pessoaConversao.SetarPessoaJuridica(pessoa.NomeFantasia, string.Empty);

        private static void ProjectPessoaDocumentosModelAsConversao(Documento pessoaDocumento)
        {
            _pessoaConversao.SetarPessoaDocumentoCnpj(pessoaDocumento.Cnpj);
            _pessoaConversao.SetarPessoaDocumentoCpf(pessoaDocumento.Cpf);
            _pessoaConversao.SetarPessoaDocumentoIe(pessoaDocumento.Ie, string.Empty);
            _pessoaConversao.SetarPessoaDocumentoRg(pessoaDocumento.Rg, DateTime.MinValue, string.Empty,
                string.Empty);
        }

        private static void ProjectPessoaEnderecosModelAsConversao(Endereco enderecoPrincipal, Endereco enderecoCobranca)
        {
            // Each address is optional; a null principal or billing address simply leaves that
            // section unset.
            if (enderecoPrincipal.IsNotNull())
                _pessoaConversao.SetarPessoaEnderecoPrincipal(false, string.Empty, enderecoPrincipal.Cep, enderecoPrincipal.Logradouro,
                    enderecoPrincipal.Numero, enderecoPrincipal.Complemento, enderecoPrincipal.Bairro, enderecoPrincipal.MunicipioCodigoIbge, 
                    enderecoPrincipal.PaisCodigoBacen);
            if (enderecoCobranca.IsNotNull())
                _pessoaConversao.SetarPessoaEnderecoCobranca(false, string.Empty, enderecoCobranca.Cep, enderecoCobranca.Logradouro,
                    enderecoCobranca.Numero, enderecoCobranca.Complemento, enderecoCobranca.Bairro, enderecoCobranca.MunicipioCodigoIbge,
                    enderecoCobranca.PaisCodigoBacen);
        }

        private static void ProjectPessoaTelefonesModelAsConversao(Telefone telefone)
        {
            // The single Contato value is attached to all three numbers.
            _pessoaConversao.SetarPessoaTelefonePrincipal(telefone.NumeroTelefone, telefone.Contato, string.Empty, string.Empty);
            _pessoaConversao.SetarPessoaTelefoneCelular(telefone.NumeroCelular, telefone.Contato, string.Empty, string.Empty);
            _pessoaConversao.SetarPessoaTelefoneFax(telefone.NumeroFax, telefone.Contato, string.Empty, string.Empty);
        }

        private static void ProjectPessoaEnderecosEletronicosModelAsConversao(Email email)
            => _pessoaConversao.SetarPessoaEmailPrincipal(email.Endereco);
    }
}
