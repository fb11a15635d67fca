using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject
{
    /// <summary>
    /// The search the value-object services offer the lists of fixed values.
    /// </summary>
    public static class PesquisaValueObject
    {
        /// <summary>
        /// The page (from 1) of the value objects whose code or text contains the information typed,
        /// in any case (all of them when it is empty), ordered by code, as DTOs; the page's Tamanho is
        /// the number of value objects found.
        /// </summary>
        public static Task<PaginaValueObjectDto> PesquisarAsync<TClass>(IEnumerable<TClass> dados, Func<TClass, object> codigo,
            Func<TClass, string> descricao, Func<TClass, BaseDto> dto, string informacao, short pagina, short tamanho)
        {
            var texto = (informacao ?? string.Empty).Trim();
            var encontrados = dados
                .Where(x => texto.Length == 0
                    || Convert.ToString(codigo(x)).IndexOf(texto, StringComparison.OrdinalIgnoreCase) >= 0
                    || (descricao(x) ?? string.Empty).IndexOf(texto, StringComparison.OrdinalIgnoreCase) >= 0)
                .OrderBy(codigo)
                .ToList();
            var primeiraPagina = Math.Max((int)pagina, 1);
            return Task.FromResult(new PaginaValueObjectDto
            {
                Lista = encontrados.Skip((primeiraPagina - 1) * tamanho).Take(tamanho).Select(dto).ToList(),
                Pagina = (short)primeiraPagina,
                Tamanho = encontrados.Count
            });
        }
    }
}
