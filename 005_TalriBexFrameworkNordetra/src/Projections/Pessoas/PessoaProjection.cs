/*
 * Converts Pessoa records into PessoaConversao objects, covering registration flags, commission
 * role, individual or company data, documents, addresses, phones and e-mails. The main projection
 * builds a new instance into the static field _pessoaConversao. Every Project helper writes into
 * that field instead of receiving the object, so the helpers only work after the field is
 * assigned, and they act on the instance built last. The instance is validated at the end, and any
 * exception is logged with the source person and rethrown with the person's Id.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.FrameworkNordetra.Projections.Pessoas.Validators;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using TalriBex.ServiceNordetra.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkNordetra.Projections.Pessoas
{
    public static class PessoaProjection
    {
        /// <summary>
        /// Holds the object under construction for the current person. It is replaced at the start
        /// of each ProjectModelAsConversao call and read by all the helpers.
        /// </summary>
        private static PessoaConversao _pessoaConversao;

        /// <summary>
        /// Converts every person and then sorts by Id. There is no null filtering here, because a
        /// failed conversion throws and ends the whole list.
        /// </summary>
        public static IEnumerable<PessoaConversao> ProjectListModelAsConversao(this IEnumerable<Pessoa> pessoas) =>
            pessoas
                .Select(ProjectModelAsConversao)
                .OrderBy(p => p.Id)
                .ToList();
       
        private static PessoaConversao ProjectModelAsConversao(this Pessoa pessoa)
        {
            try
            {
                var tipoPessoa = new TipoPessoaConversao(pessoa.TipoPessoa);
                // Registration flags are resolved first because the PessoaConversao constructor
                // takes them together with the classification and the person type.
                var tipoCadastro = ValidarTipoCadastro.ValidaTipoCadastro(pessoa);

                _pessoaConversao = new PessoaConversao(pessoa.Classificacao, tipoPessoa, tipoCadastro);

                _pessoaConversao.SetarId(pessoa.Id);
                _pessoaConversao.SetarAtivo(pessoa.Ativo);
                _pessoaConversao.SetarNome(pessoa.Nome);
                _pessoaConversao.SetarObservacao(pessoa.Observacao);
                // The customer, supplier and carrier sections are set on every person, with
                // DateTime.MinValue and zeros in place of data. Only the credit limit comes from
                // the person.
                _pessoaConversao.SetarPessoaCliente(DateTime.MinValue, pessoa.LimiteDeCredito, 0, 0);
                _pessoaConversao.SetarPessoaFornecedor(DateTime.MinValue);
                _pessoaConversao.SetarPessoaTransportadora();

                // Commission data becomes a salesperson when TiposCadastro contains Cliente, and a
                // technician otherwise. Only the salesperson call passes Comissao.Codigo.
                if ( pessoa.Comissao.IsNotNull() )
                {
                    if ( pessoa.TiposCadastro.Contains(TipoCadastroPessoa.Cliente) )
                    {
                        _pessoaConversao.SetarPessoaVendedor
                        (
                            pessoa.Comissao.Codigo, 
                            pessoa.Comissao.TipoComissao.GetNameEnum(),
                            pessoa.Comissao.Percentual,
                            string.Empty,
                            pessoa.Comissao.TipoBaseCalculoComissao.GetNameEnum()
                        );
                    }
                    else
                    {
                        _pessoaConversao.SetarPessoaTecnico
                        (
                            pessoa.Comissao.TipoComissao.GetNameEnum(),
                            pessoa.Comissao.Percentual,
                            string.Empty,
                            pessoa.Comissao.TipoBaseCalculoComissao.GetNameEnum()
                        );
                    }
                }

                // The two checks are independent, so a type whose Fisica and Juridica are both
                // true gets both sections.
                if ( tipoPessoa.Fisica )
                {
                    ProjectPessoaFisicaModelAsConversao(pessoa);
                }

                if ( tipoPessoa.Juridica )
                {
                    ProjectPessoaJuridicaModelAsConversao(pessoa);
                }

                // The document, phone and e-mail objects are dereferenced directly, so they must
                // be non-null. Each address is optional.
                ProjectPessoaDocumentosModelAsConversao(pessoa.Documento);
                ProjectPessoaEnderecosModelAsConversao(pessoa.EnderecoPrincipal, pessoa.EnderecoCobranca);
                ProjectPessoaTelefonesModelAsConversao(pessoa.Telefone);
                ProjectPessoaEnderecosEletronicosModelAsConversao(pessoa.Email);

                _pessoaConversao.ValidarPessoaConversao();

                return _pessoaConversao;
            }
            catch ( Exception ex )
            {
                ErrorInfo.GerarLog(pessoa);
                // The new message appends the Id, for example "... - Id Pessoa - 42", after
                // GerarLog has recorded the source object.
                throw new Exception($"{ex.Message} - Id Pessoa - {pessoa.Id}", ex.InnerException);
            }
        }

        private static void ProjectPessoaFisicaModelAsConversao(Pessoa pessoa)
        {
            // The two leading string slots stay empty and the trailing number is 0. Birth date,
            // sex name and parents' names come from the person.
            _pessoaConversao.SetarPessoaFisica
            (
                string.Empty,
                string.Empty,
                pessoa.DataNascimento,
                pessoa.Sexo.GetNameEnum(),
                pessoa.NomePai,
                pessoa.NomeMae,
                0
            );
        }

        private static void ProjectPessoaJuridicaModelAsConversao(Pessoa pessoa)
        {
            // Only the trade name, NomeFantasia, is mapped, and the second argument is left empty.
            _pessoaConversao.SetarPessoaJuridica(pessoa.NomeFantasia, string.Empty);
        }

        private static void ProjectPessoaDocumentosModelAsConversao(Documento pessoaDocumento)
        {
            // All five document kinds are set whatever the person type. The RG gets
            // DateTime.MinValue and empty strings for its extra fields.
            _pessoaConversao.SetarPessoaDocumentoCnpj(pessoaDocumento.Cnpj);
            _pessoaConversao.SetarPessoaDocumentoCpf(pessoaDocumento.Cpf);
            _pessoaConversao.SetarPessoaDocumentoIe(pessoaDocumento.Ie, string.Empty);
            _pessoaConversao.SetarPessoaDocumentoRg(pessoaDocumento.Rg, DateTime.MinValue, string.Empty, string.Empty);
            _pessoaConversao.SetarPessoaDocumentoEstrangeiro(pessoaDocumento.IdEstrangeiro);
        }

        private static void ProjectPessoaEnderecosModelAsConversao(Endereco enderecoPrincipal, Endereco enderecoCobranca)
        {
            if ( enderecoPrincipal.IsNotNull() )
            {
                // Both addresses use the same layout: false and an empty string first, then the
                // postal code, street, number, complement, district, IBGE municipality code and
                // BACEN country code.
                _pessoaConversao.SetarPessoaEnderecoPrincipal
                (
                    false,
                    string.Empty,
                    enderecoPrincipal.Cep,
                    enderecoPrincipal.Logradouro,
                    enderecoPrincipal.Numero,
                    enderecoPrincipal.Complemento,
                    enderecoPrincipal.Bairro,
                    enderecoPrincipal.MunicipioCodigoIbge,
                    enderecoPrincipal.PaisCodigoBacen
                );
            }

            if ( enderecoCobranca.IsNotNull() )
            {
                _pessoaConversao.SetarPessoaEnderecoCobranca
                (
                    false,
                    string.Empty,
                    enderecoCobranca.Cep,
                    enderecoCobranca.Logradouro,
                    enderecoCobranca.Numero,
                    enderecoCobranca.Complemento,
                    enderecoCobranca.Bairro,
                    enderecoCobranca.MunicipioCodigoIbge,
                    enderecoCobranca.PaisCodigoBacen
                );
            }
        }

        private static void ProjectPessoaTelefonesModelAsConversao(Telefone telefone)
        {
            _pessoaConversao.SetarPessoaTelefonePrincipal(telefone.NumeroTelefonePrincipal, telefone.Contato, string.Empty, string.Empty);
            _pessoaConversao.SetarPessoaTelefoneComercial(telefone.NumeroTelefoneComercial, telefone.Contato, string.Empty, string.Empty);
            _pessoaConversao.SetarPessoaTelefoneCelular(telefone.NumeroCelular, telefone.Contato, string.Empty, string.Empty);
            _pessoaConversao.SetarPessoaTelefoneFax(telefone.NumeroFax, telefone.Contato, string.Empty, string.Empty);
        }

        private static void ProjectPessoaEnderecosEletronicosModelAsConversao(Email email)
        {
            _pessoaConversao.SetarPessoaEmailPrincipal(email.EnderecoPrincipal);
            
            // The NFe address is optional. When it is null or empty, no NFe list is set; otherwise
            // the single address is wrapped in a one-element array.
            if (email.EnderecoNfe.IsNullOrEmpty())
                return;

            _pessoaConversao.SetarPessoaEmailsNfe(new[] { email.EnderecoNfe });
        }
    }
}
