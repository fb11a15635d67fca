/*
 * Matches saved parameter templates to a report and copies parameter values between templates and
 * the report. A template belongs to a report when its IdentificacaoModuloRelatorio equals either
 * the module-qualified key from RelatorioChave.Montar or the bare full type name. ObterUltimoUso
 * picks the newest of those matches. Aplicar and AplicarValores write values into parameters
 * matched by Titulo. ObterValores reads values back out, serializing only parameters that
 * implement IParametroPersistivel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public static class TemplateParametros
    {
        public static string ObterIdentificacao(string modulo, IRelatorioParametros relatorio)
        {
            // A null report yields an empty string instead of a key.
            if (HelperObject.IsNull(relatorio)) return string.Empty;

            return RelatorioChave.Montar(modulo, relatorio.GetType().FullName);
        }

        public static IEnumerable<RelatorioParametroTemplateDto> ObterDoRelatorio(
            IEnumerable<RelatorioParametroTemplateDto> templates,
            string modulo,
            IRelatorioParametros relatorio)
        {
            // A null report yields an empty list without reading the templates.
            if (HelperObject.IsNull(relatorio)) return new List<RelatorioParametroTemplateDto>();

            var identificacao = ObterIdentificacao(modulo, relatorio);
            var identificacaoSemModulo = relatorio.GetType().FullName;

            // A null template list counts as empty; matches on either key form are combined and
            // sorted by Nome.
            return HelperIEnumerable.ToListEmptyWhenNull(templates)
                .Where(t => t.IdentificacaoModuloRelatorio.Equals(identificacao) ||
                            t.IdentificacaoModuloRelatorio.Equals(identificacaoSemModulo))
                .OrderBy(t => t.Nome)
                .ToList();
        }

        public static RelatorioParametroTemplateDto ObterUltimoUso(
            IEnumerable<RelatorioParametroTemplateDto> templates,
            string modulo,
            IRelatorioParametros relatorio)
        {
            // Sorts matches newest DataUltimoUso first and returns null when there are none;
            // because the sort is stable, templates with equal dates keep their name order.
            return ObterDoRelatorio(templates, modulo, relatorio)
                .OrderByDescending(t => t.DataUltimoUso)
                .FirstOrDefault();
        }

        public static void Aplicar(IRelatorioParametros relatorio, RelatorioParametroTemplateDto template)
        {
            // A null template leaves the report's parameters unchanged.
            if (HelperObject.IsNull(template)) return;

            AplicarValores(relatorio, template.Parametros);
        }

        public static IEnumerable<RelatorioParametroValorDto> ObterValores(IRelatorioParametros relatorio)
        {
            if (HelperObject.IsNull(relatorio)) return new List<RelatorioParametroValorDto>();

            // Parameters that do not implement IParametroPersistivel are skipped, so only those
            // ever reach a template.
            return relatorio.Parametros
                .Where(p => p is IParametroPersistivel)
                .Select(p => new RelatorioParametroValorDto
                {
                    Titulo = p.Titulo,
                    Valor = ((IParametroPersistivel)p).ObterValorSerializado()
                })
                .ToList();
        }

        public static void AplicarValores(
            IRelatorioParametros relatorio,
            IEnumerable<RelatorioParametroValorDto> valores)
        {
            if (HelperObject.IsNull(relatorio)) return;

            // A null value list is treated as empty, so nothing is applied.
            foreach (var valorParametro in HelperIEnumerable.ToListEmptyWhenNull(valores))
            {
                // Only the first parameter with a matching title receives the value, and values
                // with no matching title or a non-persistable parameter are ignored.
                var parametro = relatorio.Parametros
                    .FirstOrDefault(p => p.Titulo == valorParametro.Titulo);

                (parametro as IParametroPersistivel)?.AplicarValorSerializado(valorParametro.Valor);
            }
        }
    }
}
