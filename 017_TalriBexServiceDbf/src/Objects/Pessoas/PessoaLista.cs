/*
 * Turns a flat sequence of Pessoa records into PessoaCompleta objects. Records that share a
 * non-empty document are merged into one, and each record without a document becomes its own
 * entry. Ids come from one counter per AdicionarPessoas call, so documented people get theirs
 * first.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceDbf.Enums;
using TalriBex.ServiceDbf.Objects.Pessoas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceDbf.Objects.Pessoas {
    public class PessoaLista {
        public PessoaLista() {
            Pessoas = new List<PessoaCompleta>();
        }

        /// <summary>
        /// The counter restarts at 0 on each call, so Ids run 1 to n within a call and repeat if
        /// the method is called twice on the same list. The pessoas sequence is enumerated several
        /// times.
        /// </summary>
        public void AdicionarPessoas(IEnumerable<Pessoa> pessoas, bool preencherEnderecoAtravesDaPesquisaDoCep) {
            var id = 0;
            foreach (var documento in ObterDocumentos(pessoas)) {
                try {
                    // A type with no record yields an empty group, so FirstOrDefault gives null
                    // below; when several records share both document and type, only the first is
                    // used.
                    var pessoasAgrupadas = pessoas.Where(p => p.Documento == documento).ToLookup(p => p.TipoPessoa);
                    var pessoaCompleta = new PessoaCompleta(ref id, preencherEnderecoAtravesDaPesquisaDoCep);
                    pessoaCompleta.SetarPessoa(
                        pessoasAgrupadas[TipoCadastroPessoa.Cliente].FirstOrDefault(),
                        pessoasAgrupadas[TipoCadastroPessoa.Fornecedor].FirstOrDefault(),
                        pessoasAgrupadas[TipoCadastroPessoa.Transportadora].FirstOrDefault()
                        );
                    Pessoas.Add(pessoaCompleta);
                }
                catch (Exception ex) {
                    // Rethrows with the document appended to the message; the new exception's
                    // inner exception is the original's InnerException, not the original
                    // exception.
                    throw new Exception($"{ex.Message} - Documento Pessoa - {documento}", ex.InnerException);
                }
            }
            foreach (var pessoa in pessoas.Where(p => p.Documento.IsNullOrEmpty())) {
                try {
                    var pessoaCompleta = new PessoaCompleta(ref id, preencherEnderecoAtravesDaPesquisaDoCep);
                    pessoaCompleta.SetarPessoa(pessoa);
                    Pessoas.Add(pessoaCompleta);
                }
                catch (Exception ex) {
                    // Passes the failing record to ErrorInfo.GerarLog, then rethrows with its Nome
                    // appended.
                    ErrorInfo.GerarLog(pessoa);
                    throw new Exception($"{ex.Message} - Nome Pessoa - {pessoa.Nome}", ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Distinct non-empty documents in order of first appearance, put into a list so the loop
        /// walks a fixed collection.
        /// </summary>
        private IEnumerable<string> ObterDocumentos(IEnumerable<Pessoa> pessoas) {
            return pessoas.Where(p => p.Documento.IsNotNullOrEmpty()).GroupBy(p => p.Documento).Select(p => p.Key).ToList();
        }


        public IList<PessoaCompleta> Pessoas { get; }
    }
}
