/*
 * Holds a mapping from a source DBF file (Origem) to a target (Destino) as a list of
 * column-to-property pairs, which DbfContext.ObterDados consumes. Pairs are added, checked,
 * removed and stepped through in memory. The whole mapping is saved to or loaded from a JSON file
 * with Newtonsoft.Json.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace TalriBex.Dbf.Framework.Models
{
    [Serializable]
    public class Relacao
    {
        public Relacao()
        {
            RelacoesCampos = new List<RelacaoCampo>();
        }

        /// <summary>
        /// Built from the current working directory, a backslash, "Relacao" and Destino. For
        /// example, Destino "Cliente" gives …\RelacaoCliente.json.
        /// </summary>
        public string DiretorioSalvarArquivoRelacao => $"{Directory.GetCurrentDirectory()}\\Relacao{Destino}.json";

        public string Origem { get; set; }
        public string Destino { get; set; }

        public List<RelacaoCampo> RelacoesCampos { get; set; }

        /// <summary>
        /// Returns this instance, so calls can be chained.
        /// </summary>
        public Relacao SetarRelacao(string origem, string destino)
        {
            Origem = origem;
            Destino = destino;

            return this;
        }

        /// <summary>
        /// Both names must match exactly, with case-sensitive string equality.
        /// </summary>
        public bool VerificaRelacaoCampoExistente(string campoOrigem, string campoDestino) =>
            RelacoesCampos.Any(r => r.CampoOrigem == campoOrigem && r.CampoDestino == campoDestino);

        /// <summary>
        /// Adds without checking for duplicates; VerificaRelacaoCampoExistente can test first.
        /// </summary>
        public void AdicionarRelacaoCampo(string campoOrigem, string campoDestino)
        {
            var relacao = new RelacaoCampo(campoOrigem, campoDestino);
            RelacoesCampos.Add(relacao);
        }

        /// <summary>
        /// IndexOf compares references. With [A,B,C], B gives C and C gives B, while a single [A]
        /// gives A. An item not in the list gives index -1, so the first entry is returned.
        /// </summary>
        public RelacaoCampo ObterProximaRelacao(RelacaoCampo relacaoCampo)
        {
            if (!RelacoesCampos.Any())
                return null;

            var indexAtual = RelacoesCampos.IndexOf(relacaoCampo);
            var ultimaPosicao = RelacoesCampos.IndexOf(RelacoesCampos.LastOrDefault());

            return indexAtual != ultimaPosicao ? RelacoesCampos[indexAtual + 1] : RelacoesCampos[indexAtual > 0 ? indexAtual - 1 : indexAtual];
        }

        public void RemoverRelacao(RelacaoCampo relacaoCampo)
        {
            // Matches by value rather than reference and removes only the first equal pair. With
            // no match, null is passed to Remove, which changes nothing.
            var relacao = RelacoesCampos.FirstOrDefault(r =>
                r.CampoOrigem == relacaoCampo.CampoOrigem && r.CampoDestino == relacaoCampo.CampoDestino);

            RelacoesCampos.Remove(relacao);
        }

        public void CarregarRelacao(string diretorioArquivo)
        {
            // Copies the loaded values into this instance rather than returning a new one, so
            // existing references see the loaded mapping.
            var relacao = JsonConvert.DeserializeObject<Relacao>(File.ReadAllText(diretorioArquivo));

            Origem = relacao.Origem;
            Destino = relacao.Destino;
            RelacoesCampos = relacao.RelacoesCampos;
        }

        public void SalvarRelacao()
        {
            // The computed DiretorioSalvarArquivoRelacao is written too, but it is ignored on load
            // because it has no setter.
            var conteudo = JsonConvert.SerializeObject(this);
            File.WriteAllText(DiretorioSalvarArquivoRelacao, conteudo);
        }
    }

    public class RelacaoCampo
    {
        /// <summary>
        /// Lets JsonConvert create instances before filling the setters when loading.
        /// </summary>
        public RelacaoCampo()
        {
        }

        public RelacaoCampo(string campoOrigem, string campoDestino)
        {
            CampoOrigem = campoOrigem;
            CampoDestino = campoDestino;
        }

        public string CampoOrigem { get; set; }
        public string CampoDestino { get; set; }
    }
}
