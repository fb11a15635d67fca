using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Auxiliares.Relatorios
{
    public class RelatorioParametroTemplateDtoNull : RelatorioParametroTemplateDto
    {
        public override string IdentificacaoModuloRelatorio => String.Empty;
        public override string Nome => String.Empty;
        public override DateTime DataUltimoUso => DateTime.MinValue;
        /// <summary>
        /// Each read returns a new empty list.
        /// </summary>
        public override IEnumerable<RelatorioParametroValorDto> Parametros => new List<RelatorioParametroValorDto>();
    }
}
