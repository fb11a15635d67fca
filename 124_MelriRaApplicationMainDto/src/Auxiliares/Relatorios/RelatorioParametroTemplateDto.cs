/*
 * Saved set of parameter values for a report in a module. It records a name and when it was last
 * used.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Relatorios
{
    [KnownType(typeof(RelatorioParametroTemplateDtoNull))]
    public class RelatorioParametroTemplateDto
    {
        public virtual string IdentificacaoModuloRelatorio { get; set; }
        public virtual string Nome { get; set; }
        public virtual DateTime DataUltimoUso { get; set; }
        /// <summary>
        /// Starts as an empty list, so enumerating needs no null check unless a caller assigns
        /// null.
        /// </summary>
        public virtual IEnumerable<RelatorioParametroValorDto> Parametros { get; set; } = new List<RelatorioParametroValorDto>();
    }
}
