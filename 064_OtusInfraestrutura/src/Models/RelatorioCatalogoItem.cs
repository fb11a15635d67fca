/*
 * Describes a catalogued report and builds its pipe-separated keys through RelatorioChave, with an
 * optional template name as a third segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Infraestrutura.Models
{
    public class RelatorioCatalogoItem
    {
        public RelatorioCatalogoItem(
            string titulo,
            string identificacao,
            string modulo,
            string moduloDescricaoDetalhada,
            IEnumerable<string> templates = null)
        {
            Titulo = titulo;
            Identificacao = identificacao;
            Modulo = modulo;
            ModuloDescricaoDetalhada = moduloDescricaoDetalhada;
            // Templates are copied into a new list, so later changes to the source sequence do not
            // reach the item, and null becomes an empty list.
            Templates = templates == null ? new List<string>() : templates.ToList();
        }

        public string Titulo { get; }
        public string Identificacao { get; }
        public string Modulo { get; }
        public string ModuloDescricaoDetalhada { get; }
        public IReadOnlyCollection<string> Templates { get; }

        public string Chave
        {
            // With Modulo "Fiscal" and Identificacao "R01", the key is "Fiscal|R01".
            get { return RelatorioChave.Montar(Modulo, Identificacao); }
        }

        public string Descricao
        {
            get { return ModuloDescricaoDetalhada + " - " + Titulo; }
        }

        public string ObterChaveTemplate(string nomeTemplate)
        {
            return RelatorioChave.Montar(Modulo, Identificacao, nomeTemplate);
        }
    }

    public static class RelatorioChave
    {
        public const char Separador = '|';

        public static string Montar(string modulo, string identificacao, string nomeTemplate = null)
        {
            var chave = modulo + Separador + identificacao;

            // A blank or whitespace-only template name leaves the two-part key. Any other name is
            // trimmed and appended, so " Padrao " gives "Fiscal|R01|Padrao".
            if (!string.IsNullOrWhiteSpace(nomeTemplate))
                return chave + Separador + nomeTemplate.Trim();

            return chave;
        }

        public static bool NomeTemplateValido(string nomeTemplate)
        {
            // A name containing the separator would add an extra segment to the key, so it is
            // rejected along with blank names.
            return !string.IsNullOrWhiteSpace(nomeTemplate) && nomeTemplate.IndexOf(Separador) < 0;
        }
    }
}
