/*
 * Builds the list of merged Pessoa records from a flat list of role records. Records that share a
 * non-empty Documento are merged into one Pessoa, with each role type filled from that group. Each
 * record without a Documento then becomes its own Pessoa. One counter runs across both passes, so
 * codes follow one sequence: the document groups come first, then the records without a document.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas
{
    public class PessoaLista
    {
        public PessoaLista()
        {
            Pessoas = new List<Pessoa>();
        }

        public IList<Pessoa> Pessoas { get; }


        public void AdicionarPessoas(IEnumerable<PessoaBase> pessoas, IEnumerable<CampoPersonalizado> campoPersonalizados)
        {
            // Passed by ref into SetarPessoa, which increments it for each person. For example,
            // two document groups get 1 and 2, and the first record with no document gets 3.
            var codigoPessoa = 0;
            foreach (var documento in ObterDocumentos(pessoas))
            {                                
                // Collects every role record that has this document, across all role types.
                var pessoaLista = pessoas.Where(p => p.Documento == documento).ToList();

                var pessoa = new Pessoa(campoPersonalizados);
                try
                {
                    // Setter order decides which record supplies the base: customer first, then
                    // supplier, carrier, accountant, seller and technician. Every customer code in
                    // the group is joined into CodigoCliente, while only the first customer's data
                    // is used.
                    pessoa.SetarCliente(pessoaLista.OfType<Cliente>().FirstOrDefault(), pessoaLista.OfType<Cliente>().Select(p => p.Codigo));
                    pessoa.SetarFornecedor(pessoaLista.OfType<Fornecedor>().FirstOrDefault(), pessoaLista.OfType<Fornecedor>().Select(p => p.Codigo));
                    pessoa.SetarTransportadora(pessoaLista.OfType<Transporte>().FirstOrDefault(), pessoaLista.OfType<Transporte>().Select(p => p.Codigo));
                    pessoa.SetarContabilista(pessoaLista.OfType<Contabilista>().FirstOrDefault());
                    pessoa.SetarVendedor(pessoaLista.OfType<Vendedor>().FirstOrDefault());
                    pessoa.SetarTecnico(pessoaLista.OfType<Tecnico>().FirstOrDefault());
                    // Must come after the role setters, because it reads the base they set.
                    pessoa.SetarPessoa(ref codigoPessoa);
                }
                catch (Exception ex)
                {
                    ErrorInfo.GerarLog(pessoa);
                    // Logs the person and rethrows with the person code added to the message. The
                    // new exception takes ex.InnerException, not ex, as its inner exception.
                    throw new Exception($"{ex.Message} - Código Pessoa - {pessoa.Codigo}", ex.InnerException);
                }
                
                Pessoas.Add(pessoa);
            }

            // This selects exactly the records that ObterDocumentos left out, those with a null or
            // empty Documento.
            foreach (var pessoaBase in pessoas.Where(p => p.Documento.IsNullOrEmpty()))
            {
                try
                {                    
                    var codigos = new List<string>() { pessoaBase.Codigo };

                    var pessoa = new Pessoa(campoPersonalizados);
                    // Each `as` cast that does not match gives null, and that setter returns at
                    // once, so only the record's own role is filled.
                    pessoa.SetarCliente(pessoaBase as Cliente, codigos);
                    pessoa.SetarFornecedor(pessoaBase as Fornecedor, codigos);
                    pessoa.SetarTransportadora(pessoaBase as Transporte, codigos);
                    pessoa.SetarContabilista(pessoaBase as Contabilista);
                    pessoa.SetarVendedor(pessoaBase as Vendedor);
                    pessoa.SetarTecnico(pessoaBase as Tecnico);
                    pessoa.SetarPessoa(ref codigoPessoa);

                    Pessoas.Add(pessoa);
                }
                catch (Exception ex)
                {
                    ErrorInfo.GerarLog(pessoaBase);
                    throw new Exception($"{ex.Message} - Código Pessoa - {pessoaBase.Codigo}", ex.InnerException);
                }
            }

        }

        /// <summary>
        /// Gives each non-empty Documento once, in the order of its first appearance.
        /// </summary>
        private IEnumerable<string> ObterDocumentos(IEnumerable<PessoaBase> pessoas) =>
            pessoas.Where(p => !string.IsNullOrEmpty(p.Documento)).GroupBy(p => p.Documento).Select(p => p.Key).ToList();

    }
}
