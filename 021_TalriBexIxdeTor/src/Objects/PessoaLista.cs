/*
 * Builds one Pessoa per distinct tax number found across customer/supplier and carrier records,
 * then one per record that has no number. Results are appended to Pessoas in that order: numbered
 * people first, then CliFor records without a number, then Transpor records without one.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;

namespace TalriBex.IxdeTor.Objects
{
    public class PessoaLista
    {
        #region Métodos

        public PessoaLista()
        {
            Pessoas = new List<Pessoa>();
        }

        public void AdicionarPessoas(IEnumerable<CliFor> clisFors, IEnumerable<Transpor> transpors)
        {
            // Both inputs are enumerated several times, so a lazily produced sequence runs once
            // per pass.
            var documentos = clisFors.Select(c => c.Cgc).Concat(transpors.Select(t => t.Cgc)).ToList();
            foreach (var documento in ObterDocumentos(documentos))
            {
                // Matching strips punctuation and takes the first record of each kind. A missing
                // record is null, which the setters skip, so a number found only among carriers
                // yields a carrier-only Pessoa.
                var cliFor = clisFors.FirstOrDefault(c => c.Cgc.RetirarCaracterEspecial() == documento.RetirarCaracterEspecial());
                var transpor = transpors.FirstOrDefault(t => t.Cgc.RetirarCaracterEspecial() == documento.RetirarCaracterEspecial());

                var pessoa = new Pessoa();
                pessoa.SetarPessoaPrincipal(cliFor);
                pessoa.SetarPessoaTransportadora(transpor);
                pessoa.ValidarTipoPessoa();
                pessoa.ValidarClassificacao();
                Pessoas.Add(pessoa);
            }

            foreach (var cliFor in clisFors.Where(c => c.Cgc.IsNullOrEmpty()))
            {
                var pessoa = new Pessoa();
                pessoa.SetarPessoaPrincipal(cliFor);
                pessoa.ValidarTipoPessoa();
                pessoa.ValidarClassificacao();
                Pessoas.Add(pessoa);
            }

            foreach (var transpor in transpors.Where(c => c.Cgc.IsNullOrEmpty()))
            {
                var pessoa = new Pessoa();
                pessoa.SetarPessoaTransportadora(transpor);
                pessoa.ValidarTipoPessoa();
                pessoa.ValidarClassificacao();
                Pessoas.Add(pessoa);
            }
        }

        private IEnumerable<string> ObterDocumentos(IEnumerable<string> documentos)
        {
            // Drops null or empty numbers and exact duplicates while keeping first-seen order;
            // "12.345" and "12345" stay distinct keys.
            return documentos.Where(d => d.IsNotNullOrEmpty()).GroupBy(d => d).Select(d => d.Key).ToList();
        }

        #endregion

        #region Propriedades :: Gerais

        public IList<Pessoa> Pessoas { get; }

        #endregion
    }
}
