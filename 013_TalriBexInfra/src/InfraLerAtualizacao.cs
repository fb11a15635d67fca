/*
 * Reads update scripts and data entries from Atualizacoes.xml in the current working directory,
 * taking only the "sistema" elements whose "tipo" attribute equals the requested system.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TalriBex.Infra
{
    public class InfraLerAtualizacao
    {
        private static string CaminhoArquivoAtualizacoes
        {
            get
            {
                return Directory.GetCurrentDirectory() + @"\Atualizacoes.xml";
            }
        }

        public static IEnumerable<string> ObteSqlsAtualizacao(string sistema, string ordemExecucao)
        {
            // The file is loaded when this method is called, but filtering runs only when the
            // result is enumerated. Every descendant of the matching "scripts" elements yields its
            // "Instrucao" attribute, or null when that attribute is absent.
            return XElement.Load(CaminhoArquivoAtualizacoes).Elements("sistema").Where(v => v.Attribute("tipo")?.Value == sistema)
                     .Elements("scripts").Where(v => v.Attribute("tipo")?.Value == ordemExecucao)
                     .Descendants().Select(v => (string)v.Attribute("Instrucao"));
        }

        public static IEnumerable<XElement> ObterDadosAtualizacao(string sistema)
        {
            // ToList returns all nested descendants of "dados", not only its direct children,
            // already materialized.
            return XElement.Load(CaminhoArquivoAtualizacoes).Elements("sistema").Where(v => v.Attribute("tipo")?.Value == sistema)
                     .Elements("dados")
                     .Descendants().ToList();
        }

    }
}
