/*
 * Empty variant of FeriadoDto in which every overridden getter returns a fixed value: empty text,
 * false, DateTime.MinValue or a zero Versao. The base setters still run on assignment, but these
 * getters never read what they store.
 */
namespace MelriRa.Application.Main.Dto.Industrias.Feriados
{
    using System;

    public class FeriadoDtoNull : FeriadoDto
    {
        public override string Descricao => string.Empty;

        public override bool Anualmente => false;

        public override DateTime DataInicial => DateTime.MinValue;

        public override DateTime DataFinal => DateTime.MinValue;

        public override string ToText => string.Empty;

        public override bool Ativo => false;

        public override TimeSpan Versao => TimeSpan.Zero;

        public override string Id => string.Empty;

        public override DateTime DataInclusao => DateTime.MinValue;
    }
}
