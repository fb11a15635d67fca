/*
 * Null-object subtype of IncidenciaCustoIndiretoDto. Each getter returns a fixed blank: empty
 * strings, false Ativo, zero Versao and MinValue date. Inherited setters store values these
 * getters ignore.
 */
namespace MelriRa.Application.Main.Dto.Industrias.IncidenciasCustoIndireto
{
    using System;

    public class IncidenciaCustoIndiretoDtoNull : IncidenciaCustoIndiretoDto
    {
        public override string Descricao => string.Empty;

        public override bool Ativo => false;

        public override TimeSpan Versao => TimeSpan.Zero;

        public override string Id => string.Empty;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override string ToText => string.Empty;
    }
}
