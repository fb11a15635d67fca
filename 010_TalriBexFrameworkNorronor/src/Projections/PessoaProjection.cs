using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.ServicesNorronor.Objects.Pessoas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkNorronor.Projections
{
    public static class PessoaProjection
    {
        #region [ VARIÁVEIS ]

        /// <summary>
        /// Shared by every call, so the projection is not thread-safe: two conversions running at
        /// once would write into the same object.
        /// </summary>
        private static PessoaConversao _pessoaConversao;

        #endregion [ VARIÁVEIS ]

        #region [ Métodos Auxiliares ]

        public static IEnumerable<PessoaConversao> ProjectListModelAsConversao(this IEnumerable<Pessoa> pessoas)
        {
            // Each record is fully projected before sorting, so one failing record aborts the
            // whole list; the result is ordered by the converted Id, not by input order.
            return pessoas.Select(ProjectModelAsConversao)
                          .OrderBy(p => p.Id)
                          .ToList();
        }

        #endregion [ Métodos Auxiliares ]

        #region [ Métodos Principais ]

        /// <summary>
        /// Método que projeta os valores da pessoa para a conversão
        /// </summary>
        /// <returns>Retorna a pessoa com o objeto de conversão</returns>
        private static PessoaConversao ProjectModelAsConversao(this Pessoa pessoa)
        {
            // Any failure is logged with the source record and rethrown with the record's code
            // appended, so the caller can tell which person failed.
            try
            {
                var pessoaTipoPessoaConversao = new TipoPessoaConversao(pessoa.TipoPessoa);

                // The registration flags depend on the person type: anything other than legal
                // entity is treated as an individual.
                var pessoaTipoCadastroConversao = ValidarTipoCadastro.ValidaTipoCadastro(pessoa);

                _pessoaConversao = new PessoaConversao(pessoa.Classificacao, pessoaTipoPessoaConversao, pessoaTipoCadastroConversao);

                // Convert.ToInt32 throws when the source Id is not a valid 32-bit number, which
                // sends the record to the error log.
                _pessoaConversao.SetarId(Convert.ToInt32(pessoa.Id));
                _pessoaConversao.SetarNome(pessoa.Nome);
                _pessoaConversao.SetarAtivo(pessoa.Ativo);
                _pessoaConversao.SetarObservacao(pessoa.Observacao);
                // Customer and supplier registration dates are not exported, so DateTime.MinValue
                // stands in for them on every person.
                _pessoaConversao.SetarPessoaCliente(new DateTime?(DateTime.MinValue), pessoa.LimiteDeCredito,0,0);
                _pessoaConversao.SetarPessoaFornecedor(new DateTime?(DateTime.MinValue));
                _pessoaConversao.SetarPessoaSite(pessoa.Site);
                _pessoaConversao.SetarPessoaTransportadora();

                // Fisica and Juridica are checked independently, so a type that sets both runs
                // both projections and one that sets neither runs none.
                if (pessoaTipoPessoaConversao.Fisica)
                {
                    ProjectPessoaFisicaModelAsConversao(pessoa);
                }
                if (pessoaTipoPessoaConversao.Juridica)
                {
                    ProjectPessoaJuridicaModelAsConversao(pessoa);
                }

                // Documents, phone, email and vehicle are dereferenced without a null check, so
                // each must be present on the source record; only the address is optional.
                ProjectPessoaDocumentosModelAsConversao(pessoa.Documento);
                ProjectPessoaEnderecosModelAsConversao(pessoa.EnderecoPrincipal);
                ProjectPessoaTelefonesModelAsConversao(pessoa.Telefone);
                ProjectPessoaEnderecosEletronicosModelAsConversao(pessoa.Email);
                ProjectPessoaVeiculosModelAsConversao(pessoa.Veiculo);

                // Validation runs after every setter so it sees the complete object; a validation
                // error goes through the same log-and-rethrow path.
                _pessoaConversao.ValidarPessoaConversao();

                return _pessoaConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(pessoa);

                // Only the inner exception is kept as the cause, so the stack trace of the
                // exception caught here is not carried along.
                throw new Exception($"{ex.Message} - Código - {pessoa.Id}", ex.InnerException);
            }
        }

        /// <summary>
        /// Projeta os dados da pessoa física para conversão
        /// </summary>
        /// <param name="pessoa">Objeto recebido do sistema externo</param>
        private static void ProjectPessoaFisicaModelAsConversao(Pessoa pessoa)
        {
            _pessoaConversao.SetarPessoaFisica(string.Empty, pessoa.Conjuge, pessoa.DataNascimento, string.Empty, pessoa.NomePai, pessoa.NomeMae, 0);
        }

        /// <summary>
        /// Projeta os dados da pessoa jurídica para a conversão
        /// </summary>
        /// <param name="pessoa">Objeto recebido do sistema externo</param>
        private static void ProjectPessoaJuridicaModelAsConversao(Pessoa pessoa)
        {
            _pessoaConversao.SetarPessoaJuridica(pessoa.NomeFantasia, string.Empty);
        }

        /// <summary>
        /// Projeta os documentos da pessoa para a conversão
        /// </summary>
        /// <param name="pessoaDocumento">Lista de documentos da pessoa recebida do sistema externo</param>
        private static void ProjectPessoaDocumentosModelAsConversao(Documento pessoaDocumento)
        {
            _pessoaConversao.SetarPessoaDocumentoCnpj(pessoaDocumento.Cnpj);
            _pessoaConversao.SetarPessoaDocumentoCpf(pessoaDocumento.Cpf);
            _pessoaConversao.SetarPessoaDocumentoIe(pessoaDocumento.Ie,string.Empty);
            _pessoaConversao.SetarPessoaDocumentoRg(pessoaDocumento.Rg, DateTime.MinValue,string.Empty, string.Empty);
            _pessoaConversao.SetarPessoaDocumentoEstrangeiro(string.Empty);

        }

        /// <summary>
        /// Projeta os endereços(Principal, Cobrança e Entrega) da pessoa para a conversão
        /// </summary>
        /// <param name="enderecoPrincipal">Endereço Principal da pessoa recebida do sistema externo</param>
        private static void ProjectPessoaEnderecosModelAsConversao(Endereco enderecoPrincipal)
        {
            // A person without a main address simply gets none; the other address kinds are never
            // filled.
            if (enderecoPrincipal.IsNotNull())
            {
                // Only phone, mobile and fax are mapped; the other phone fields stay empty.
                _pessoaConversao.SetarPessoaEnderecoPrincipal(false, string.Empty, enderecoPrincipal.Cep, enderecoPrincipal.Logradouro, enderecoPrincipal.Numero, enderecoPrincipal.Complemento, enderecoPrincipal.Bairro, enderecoPrincipal.MunicipioCodigoIbge, enderecoPrincipal.PaisCodigoBacen);
            }
        }

        /// <summary>
        /// Projeta os telefones(Principal, Celular, Fax, Recado e Comercial) da pessoa para a conversão
        /// </summary>
        /// <param name="telefone">telefone da pessoa recebido do sistema externo</param>
        private static void ProjectPessoaTelefonesModelAsConversao(Telefone telefone)
        {
            _pessoaConversao.SetarPessoaTelefonePrincipal(telefone.NumeroTelefone,string.Empty,string.Empty,string.Empty);
            _pessoaConversao.SetarPessoaTelefoneCelular(telefone.NumeroCelular,string.Empty, string.Empty, string.Empty);
            _pessoaConversao.SetarPessoaTelefoneFax(telefone.NumeroFax,string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// Projeta os email(Principal) da pessoa para a conversão
        /// </summary>
        /// <param name="email">Email da pessoa recebendo do sistema externo</param>
        private static void ProjectPessoaEnderecosEletronicosModelAsConversao(Email email)
        {
            _pessoaConversao.SetarPessoaEmailPrincipal(email.Endereco);
        }

        /// <summary>
        /// Projeta os veiculos da pessoa para a conversão
        /// </summary>
        /// <param name="veiculo">objeto veiculo recebido do sistema externo</param>
        private static void ProjectPessoaVeiculosModelAsConversao(Veiculo veiculo)
        {
            _pessoaConversao.AdicionarVeiculo(veiculo.Placa, veiculo.Antt, veiculo.Uf);
        }

        #endregion [ Métodos Principais ]
    }

    /// <summary>
    /// Builds the registration-type flags from the source list; the categories the source system
    /// does not have are always false.
    /// </summary>
    public class ValidarTipoCadastro
    {
        public static TipoCadastroPessoaConversao ValidaTipoCadastro(Pessoa pessoa)
        {
            switch (pessoa.TipoPessoa)
            {
                case TipoPessoa.Juridica:
                    return ValidaTipoCadastroJuridica(pessoa);

                default:
                    return ValidaTipoCadastroFisica(pessoa);
            }
        }

        /// <summary>
        /// Used for every non-legal-entity type, including any value the switch does not name.
        /// </summary>
        private static TipoCadastroPessoaConversao ValidaTipoCadastroFisica(Pessoa pessoa)
        {
            var tipoCadastro = new TipoCadastroPessoaConversao();
            tipoCadastro.SetarFisica(
                (pessoa.TiposCadastro.Contains(ServicesNorronor.Types.TipoCadastroPessoa.Cliente)),
                (pessoa.TiposCadastro.Contains(ServicesNorronor.Types.TipoCadastroPessoa.Fornecedor)),
                (pessoa.TiposCadastro.Contains(ServicesNorronor.Types.TipoCadastroPessoa.Transportador)),
                (pessoa.TiposCadastro.Contains(ServicesNorronor.Types.TipoCadastroPessoa.Funcionario)),
                (pessoa.TiposCadastro.Contains(ServicesNorronor.Types.TipoCadastroPessoa.Profissional)),
                false, //Convenio Plano Saúde
                false, //Convenio Seguradora
                false, //Convenio Farmácia
                false, //Unidade Técnica dos Autos de Trânsito
                false, //Cartão de Débito da Nossa Caixa
                false);//Host
            return tipoCadastro;
        }

        private static TipoCadastroPessoaConversao ValidaTipoCadastroJuridica(Pessoa pessoa)
        {
            var tipoCadastro = new TipoCadastroPessoaConversao();
            tipoCadastro.SetarJuridica(pessoa.TiposCadastro.Contains(ServicesNorronor.Types.TipoCadastroPessoa.Cliente),
                (pessoa.TiposCadastro.Contains(ServicesNorronor.Types.TipoCadastroPessoa.Fornecedor)),
                (pessoa.TiposCadastro.Contains(ServicesNorronor.Types.TipoCadastroPessoa.Transportador)),
                (false), //Administradora de Cartão de Crédito
                (false)); //Host
            return tipoCadastro;
        }
    }
}
