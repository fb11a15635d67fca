/*
 * Null-object dose whose description, id, active flag, inclusion date and version read as empty,
 * false, DateTime.MinValue and zero, whatever is assigned.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Doses
{
    public class DoseDtoNull : DoseDto
    {
        public override string Descricao => string.Empty;

        public override string Id => string.Empty;

        public override bool Ativo => false;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override TimeSpan Versao => TimeSpan.Zero;
    }
}
