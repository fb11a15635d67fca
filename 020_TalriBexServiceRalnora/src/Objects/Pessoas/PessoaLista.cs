/*
 * Builds one Pessoa list from every party source. Clients, suppliers and carriers that share a
 * document number, once special characters are stripped, are merged into a single Pessoa with
 * every matching role applied. Rows with a null or empty document, and every salesperson and
 * technician, each become their own Pessoa. One counter numbers them all in that order.
 */
using TalriBex.Framework.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceRalnora.Objects.Pessoas
{
    public class PessoaLista
    {
        public PessoaLista()
        {
            Pessoas = new List<Pessoa>();
        }

        public void AdicionarPessoas(IEnumerable<Cliente> clientes, IEnumerable<Fornecedor> fornecedores, IEnumerable<Transporte> transportes, IEnumerable<Vendedor> vendedores, IEnumerable<SerTecnico> tecnicos)
        {
            // Documents are compared only after RetirarCaracterEspecial, so differently formatted
            // numbers for the same party match.
            var documentos = clientes.Select(c => c.Cnpj_Cnpf.RetirarCaracterEspecial())
                                     .Concat(fornecedores.Select(t => t.Cnpj_Cnpf.RetirarCaracterEspecial()))
                                     .Concat(transportes.Select(t => t.Cnpj.RetirarCaracterEspecial()))
                                     .ToList();

            int id = 0;
            // Each distinct document produces exactly one Pessoa, in the order the document first
            // appears across clients, suppliers and carriers.
            foreach (var documento in ObterDocumentos(documentos))
            {
                // Only the first row of each source carrying this document is used.
                var cliente = clientes.FirstOrDefault(c => c.Cnpj_Cnpf.RetirarCaracterEspecial() == documento);
                var fornecedor = fornecedores.FirstOrDefault(f => f.Cnpj_Cnpf.RetirarCaracterEspecial() == documento);
                var transportador = transportes.FirstOrDefault(t => t.Cnpj.RetirarCaracterEspecial() == documento);

                Pessoa pessoa = new(ref id);

                pessoa.SetarPessoaCliente(cliente);
                pessoa.SetarPessoaFornecedor(fornecedor);
                pessoa.SetarPessoaTransportadora(transportador);

                // Both Validar calls run only after every role has been applied to the person.
                pessoa.ValidarTipoPessoa();
                pessoa.ValidarClassificacao();

                Pessoas.Add(pessoa);
            }

            // The filter tests the raw document, not the stripped one.
            foreach (var cliente in clientes.Where(c => c.Cnpj_Cnpf.IsNullOrEmpty()))
            {
                Pessoa pessoa = new(ref id);

                pessoa.SetarPessoaCliente(cliente);
                pessoa.ValidarTipoPessoa();
                pessoa.ValidarClassificacao();

                Pessoas.Add(pessoa);
            }

            foreach (var fornecedor in fornecedores.Where(c => c.Cnpj_Cnpf.IsNullOrEmpty()))
            {
                Pessoa pessoa = new(ref id);

                pessoa.SetarPessoaFornecedor(fornecedor);
                pessoa.ValidarTipoPessoa();
                pessoa.ValidarClassificacao();

                Pessoas.Add(pessoa);
            }

            foreach (var transportador in transportes.Where(c => c.Cnpj.IsNullOrEmpty()))
            {
                Pessoa pessoa = new(ref id);

                pessoa.SetarPessoaTransportadora(transportador);
                pessoa.ValidarTipoPessoa();
                pessoa.ValidarClassificacao();

                Pessoas.Add(pessoa);
            }

            // Salespeople carry no document, so none of them is merged with another party.
            foreach (var vendedor in vendedores)
            {
                Pessoa pessoa = new(ref id);

                pessoa.SetarPessoaVendedor(vendedor);
                pessoa.ValidarTipoPessoa();
                pessoa.ValidarClassificacao();

                Pessoas.Add(pessoa);
            }

            foreach (var tecnico in tecnicos)
            {
                Pessoa pessoa = new(ref id);


                pessoa.SetarPessoaTecnico(tecnico);
                pessoa.ValidarTipoPessoa();
                pessoa.ValidarClassificacao();

                Pessoas.Add(pessoa);
            }
        }

        private IEnumerable<string> ObterDocumentos(IEnumerable<string> documentos)
        {
            // Drops empty documents and keeps one copy of each value in first-seen order. For
            // example, ["123", "", "456", "123"] becomes ["123", "456"]. The result is
            // materialized once, so later enumeration does not repeat this work.
            return documentos.Where(d => d.IsNotNullOrEmpty()).Select(d => d).GroupBy(d => d).Select(d => d.Key).ToList();
        }

        public IList<Pessoa> Pessoas { get; }
    }
}
