/*
 * Converts Pessoa records into PessoaConversao objects and returns them sorted by Id. The public
 * method passes each pessoa to ProjectModelAsConversao, which puts a new instance in the static
 * _pessoaConversao field. The private helpers then fill that same instance with personal, vendor,
 * document, address and phone data, and the instance is validated at the end. The helpers write to
 * the field instead of taking a parameter, so the constructor call has to run before them, and
 * concurrent calls would share the field.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.IxdeTor.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkSmall.Projections.Pessoas
{
    public static class PessoaProjection 
    {
        /// <summary>
        /// Holds the conversion being built at the moment; every projection overwrites it first,
        /// and every Project*ModelAsConversao helper reads it.
        /// </summary>
        private static PessoaConversao _pessoaConversao;

        public static IEnumerable<PessoaConversao> ProjectListModelAsConversao(this IEnumerable<Pessoa> pessoas)
        {
            // ToList forces every projection, so one failing pessoa stops the whole list and
            // surfaces as the wrapped exception.
            return pessoas.Select(ProjectModelAsConversao).OrderBy(p => p.Id).ToList();
        }

        private static PessoaConversao ProjectModelAsConversao(this Pessoa pessoa)
        {
            try
            {
                var tipoPessoaConversao        = new TipoPessoaConversao(pessoa.TipoPessoa);
                // The client, supplier and carrier flags come from TiposCadastrosPessoas, read
                // along the juridica or fisica path that matches TipoPessoa.
                var tipoCadastroPessoaConversao = Validators.ValidarTipoCadastro.ValidaTipoCadastro(pessoa);
                
                _pessoaConversao = new PessoaConversao(
                    pessoa.Classificacao, 
                    tipoPessoaConversao, 
                    tipoCadastroPessoaConversao);

                _pessoaConversao.SetarId(pessoa.Id);
                _pessoaConversao.SetarAtivo(pessoa.Ativo);                
                _pessoaConversao.SetarNome(pessoa.Nome);                
                _pessoaConversao.SetarObservacao(pessoa.Observacao);
                // Client data uses DateTime.MinValue for the date and zero for the two trailing
                // numeric arguments; only LimiteCredito comes from the source.
                _pessoaConversao.SetarPessoaCliente(DateTime.MinValue, pessoa.LimiteCredito, 0, 0);
                _pessoaConversao.SetarPessoaFornecedor(DateTime.MinValue);
                _pessoaConversao.SetarPessoaTransportadora();                

                // Each flag is tested separately, and the fisica branch also registers the pessoa
                // as a vendedor under its own Id.
                if (tipoPessoaConversao.Fisica) ProjectPessoaFisicaModelAsConversao(pessoa);
                if (tipoPessoaConversao.Juridica) ProjectPessoaJuridicaModelAsConversao();

                ProjectPessoaDocumentosModelAsConversao(pessoa.Documento);
                ProjectPessoaEnderecosModelAsConversao(pessoa.Endereco);
                ProjectPessoaTelefonesModelAsConversao(pessoa.Telefone);

                _pessoaConversao.ValidarPessoaConversao();

                return _pessoaConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(pessoa);
                // The source pessoa is logged first. The new exception keeps the original message,
                // adds the pessoa Id and carries over the original's InnerException.
                throw new Exception($"{ex.Message} - Id Pessoa - {pessoa.Id}", ex.InnerException);
            }
        }

        private static void ProjectPessoaFisicaModelAsConversao(Pessoa pessoa)
        {
            _pessoaConversao.SetarPessoaFisica(string.Empty, string.Empty, pessoa.DataNascimento, 
                string.Empty, string.Empty, string.Empty, 0);
            
            _pessoaConversao.SetarPessoaVendedor(pessoa.Id, Framework.Models.Enums.Pessoa.TipoComissao.Vendedor.GetNameEnum(), 0,
                string.Empty, Framework.Models.Enums.Pessoa.TipoBaseCalculoComissao.Faturado.GetNameEnum());
        }

        private static void ProjectPessoaJuridicaModelAsConversao()
        {            
            _pessoaConversao.SetarPessoaJuridica(string.Empty, string.Empty);
        }

        private static void ProjectPessoaDocumentosModelAsConversao(Documento documento)
        {            
            _pessoaConversao.SetarPessoaDocumentoCpf(documento.Cpf);
            _pessoaConversao.SetarPessoaDocumentoCnpj(documento.Cnpj);
            _pessoaConversao.SetarPessoaDocumentoIe(documento.Ie, string.Empty);
        }


        private static void ProjectPessoaEnderecosModelAsConversao(Endereco endereco)
        {            
            _pessoaConversao.SetarPessoaEnderecoPrincipal(false, string.Empty, endereco.Cep, endereco.Logradouro,
                endereco.Numero, string.Empty, endereco.Bairro, endereco.CidadeCodigoIbge, endereco.PaisCodigoBacen);
        }

        private static void ProjectPessoaTelefonesModelAsConversao(Telefone telefone)
        {
            _pessoaConversao.SetarPessoaTelefonePrincipal(telefone.NumeroTelefone, telefone.Contato, string.Empty, string.Empty);
            _pessoaConversao.SetarPessoaTelefoneCelular(telefone.NumeroCelular, telefone.Contato, string.Empty, string.Empty);
        }
    }
}
