/*
 * Null object for MaoObraDto. Its numeric settings read as zero, Id as empty and DataInclusao as
 * MinValue. NumeroFuncionarios keeps whatever value was set.
 */
namespace MelriRa.Application.Main.Dto.Industrias.MaosObra
{
    using System;

    public class MaoObraDtoNull : MaoObraDto
    {
        public override decimal PercentualHorasImprodutivas => 0.0m;

        public override int DiasDescansoRemunerado => 0;

        public override int Hora => 0;

        public override int Minuto => 0;

        public override string Id => string.Empty;

        public override DateTime DataInclusao => DateTime.MinValue;
    }
}
