/*
 * Builds one Pessoa for each distinct document found across customers, suppliers and carriers. It
 * gathers each record's CPF or CNPJ, normalized with RetirarCaracterEspecial, drops the empty ones
 * and removes duplicates. For each remaining document it looks up the first matching record of
 * each kind and merges them into a new Pessoa with a sequential Id. The three input sequences are
 * enumerated again for every document and every kind.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServicesNorronor.Objects.Pessoas
{
    public class PessoaLista
    {
        public PessoaLista()
        {
            this.Pessoas = new List<Pessoa>();
        }

        public void AdicionarPessoas(IEnumerable<TCliente> clientes, IEnumerable<TFornecedor> fornecedores, IEnumerable<TTransportadora> transportadoras)
        {
            // Natural persons contribute their CPF and legal entities their CNPJ; the order in
            // which these lists are added below decides the Id order.
            var cpfClientes = clientes.Where(c => c.TipoPessoa == TipoPessoa.Fisica).Select(c => c.Cpf.RetirarCaracterEspecial()).ToList();
            var cnpjClientes = clientes.Where(c => c.TipoPessoa == TipoPessoa.Juridica).Select(c => c.Cnpj.RetirarCaracterEspecial()).ToList();

            var cpfFornecedores = fornecedores.Where(c => c.TipoPessoa == TipoPessoa.Fisica).Select(c => c.Cpf.RetirarCaracterEspecial()).ToList();
            var cnpjFornecedores = fornecedores.Where(c => c.TipoPessoa == TipoPessoa.Juridica).Select(c => c.Cnpj.RetirarCaracterEspecial()).ToList();

            var cpfTransportadoras = transportadoras.Where(c => c.TipoPessoa == TipoPessoa.Fisica).Select(c => c.Cpf.RetirarCaracterEspecial()).ToList();
            var cnpjTransportadoras = transportadoras.Where(c => c.TipoPessoa == TipoPessoa.Juridica).Select(c => c.Cnpj.RetirarCaracterEspecial()).ToList();

            var documentos = new List<string>();
            documentos.AddRange(cpfClientes);
            documentos.AddRange(cnpjClientes);
            documentos.AddRange(cpfFornecedores);
            documentos.AddRange(cnpjFornecedores);
            documentos.AddRange(cpfTransportadoras);
            documentos.AddRange(cnpjTransportadoras);

            // Shared counter passed by reference to each Pessoa constructor, so Ids run 1, 2, 3 in
            // document order.
            var id = 0;

            foreach (var documento in this.ObterDocumentos(documentos))
            {
                // The CPF match is tried before the CNPJ match; a null result means this document
                // has no customer, and SetarPessoaCliente ignores it.
                var cliente = clientes.FirstOrDefault(c => c.TipoPessoa == TipoPessoa.Fisica && c.Cpf.RetirarCaracterEspecial() == documento) ??
                clientes.FirstOrDefault(c => c.TipoPessoa == TipoPessoa.Juridica && c.Cnpj.RetirarCaracterEspecial() == documento);

                var fornecedor = fornecedores.FirstOrDefault(c => c.TipoPessoa == TipoPessoa.Fisica && c.Cpf.RetirarCaracterEspecial() == documento) ??
                fornecedores.FirstOrDefault(c => c.TipoPessoa == TipoPessoa.Juridica && c.Cnpj.RetirarCaracterEspecial() == documento);

                var transportadora = transportadoras.FirstOrDefault(c => c.TipoPessoa == TipoPessoa.Fisica && c.Cpf.RetirarCaracterEspecial() == documento) ??
                transportadoras.FirstOrDefault(c => c.TipoPessoa == TipoPessoa.Juridica && c.Cnpj.RetirarCaracterEspecial() == documento);

                var pessoa = new Pessoa(ref id);

                // The customer is applied before the supplier and the carrier, so its name,
                // address and other first-wins values take precedence.
                pessoa.SetarPessoaCliente(cliente);
                pessoa.SetarPessoaFornecedor(fornecedor);
                pessoa.SetarPessoaTransportadora(transportadora);
                // Runs after all three sources so that type and classification reflect the merged
                // document.
                pessoa.ValidarTipoPessoa();
                pessoa.ValidarClassificacao();

                this.Pessoas.Add(pessoa);
            }
        }

        /// <summary>
        /// Records whose document is null or empty never become a Pessoa. GroupBy keeps keys in
        /// first-appearance order, so documents A, B, A give A, B.
        /// </summary>
        private IEnumerable<string> ObterDocumentos(IEnumerable<string> documentos)
            => documentos.Where(d => d.IsNotNullOrEmpty())
                .GroupBy(d => d)
                .Select(d => d.Key)
                .ToList();

        public IList<Pessoa> Pessoas { get; }
    }
}
