/*
 * Turns the raw client, supplier and employee lists into merged Pessoa records. AdicionarPessoas
 * gathers every CPF and CNPJ, passed through RetirarCaracterEspecial, reduces them to distinct
 * values through ObterDocumentos, and builds one Pessoa per document from the first matching row
 * of each source. Rows with no CPF or CNPJ then each become a Pessoa of their own. A single
 * counter passed by ref numbers all of them consecutively from 1.
 */
using TalriBex.Framework.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class PessoaLista
    {
        public PessoaLista()
        {
            Pessoas = new List<Pessoa>();
        }

        public IList<Pessoa> Pessoas { get; }

        public void AdicionarPessoas(IEnumerable<Tb_Cliente> clientes, IEnumerable<Tb_Fornecedor> fornecedores, IEnumerable<Tb_Funcionario> funcionarios)
        {
            // Shared by every loop below through ref, so Ids continue without gaps across both
            // phases.
            var id = 0;
            var documentosCpf = clientes.Where(c => c.Fisica.IsNotNull()).Select(c => c.Fisica.Cpf.RetirarCaracterEspecial()).ToList();
            var documentosCnpj = clientes.Where(c => c.Juridica.IsNotNull()).Select(c => c.Juridica.Cnpj.RetirarCaracterEspecial()).ToList();
            var documentosCnpjFornecedor = fornecedores.Select(f => f.Cnpj.RetirarCaracterEspecial()).ToList();
            var documentosCpfFuncionario = funcionarios.Select(f => f.Cpf.RetirarCaracterEspecial()).ToList();
            var documentos = new List<string>();
            documentos.AddRange(documentosCpf);
            documentos.AddRange(documentosCnpj);
            documentos.AddRange(documentosCnpjFornecedor);
            documentos.AddRange(documentosCpfFuncionario);

            foreach (var documento in ObterDocumentos(documentos))
            {
                // CPF is tried before CNPJ, and only the first matching client is used, so two
                // clients with the same document end up as one Pessoa built from the first.
                var clienteDocumento = clientes.FirstOrDefault(c => c.Fisica.IsNotNull() && c.Fisica.Cpf.RetirarCaracterEspecial() == documento)
                    ?? clientes.FirstOrDefault(c => c.Juridica.IsNotNull() && c.Juridica.Cnpj.RetirarCaracterEspecial() == documento);

                var fornecedorDocumento = fornecedores.FirstOrDefault(f => f.Cnpj.RetirarCaracterEspecial() == documento);
                var funcionarioDocumento = funcionarios.FirstOrDefault(t => t.Cpf.RetirarCaracterEspecial() == documento);
                // Client data is applied first, then supplier, then employee, and Pessoa keeps the
                // first non-empty value. For example, a client and an employee sharing a CPF give
                // a Pessoa named after the client, with the employee's role types and Comissao
                // added.
                var pessoa = new Pessoa(ref id);
                pessoa.SetarPessoaCliente(clienteDocumento);
                pessoa.SetarPessoaFornecedor(fornecedorDocumento);
                pessoa.SetarPessoaFuncionario(funcionarioDocumento);
                pessoa.ValidarTipoPessoa();
                pessoa.ValidarClassificacao();
                Pessoas.Add(pessoa);
            }

            // Clients whose Fisica and Juridica both lack a document matched nothing above, so
            // each is added alone.
            foreach (var cliente in clientes.Where(c => ((c.Fisica.IsNull() || c.Fisica.Cpf.IsNullOrEmpty()) && (c.Juridica.IsNull() || c.Juridica.Cnpj.IsNullOrEmpty()))).ToList())
            {
                var pessoa = new Pessoa(ref id);
                pessoa.SetarPessoaCliente(cliente);
                pessoa.ValidarTipoPessoa();
                pessoa.ValidarClassificacao();
                Pessoas.Add(pessoa);
            }

            foreach (var fornecedor in fornecedores.Where(c => c.Cnpj.IsNullOrEmpty()).ToList())
            {
                var pessoa = new Pessoa(ref id);
                pessoa.SetarPessoaFornecedor(fornecedor);
                pessoa.ValidarTipoPessoa();
                pessoa.ValidarClassificacao();
                Pessoas.Add(pessoa);
            }

            foreach (var funcionario in funcionarios.Where(c => c.Cpf.IsNullOrEmpty()).ToList())
            {
                var pessoa = new Pessoa(ref id);
                pessoa.SetarPessoaFuncionario(funcionario);
                pessoa.ValidarTipoPessoa();
                pessoa.ValidarClassificacao();
                Pessoas.Add(pessoa);
            }
        }

        /// <summary>
        /// Drops null and empty entries and keeps one of each value; GroupBy yields keys in order
        /// of first appearance, so Pessoas follow client CPFs, client CNPJs, suppliers, then
        /// employees.
        /// </summary>
        private IEnumerable<string> ObterDocumentos(IEnumerable<string> documentos)
        {
            return documentos.Where(d => d.IsNotNullOrEmpty())
                .GroupBy(d => d)
                .Select(d => d.Key)
                .ToList();
        }
    }
}
