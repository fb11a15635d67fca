/*
 * Null-object OrigemDto that returns code 0 and an empty description and history, used in place of
 * a null reference.
 */
using System;

namespace MelriRa.Application.Main.Dto.Financeiros.MovimentosConta
{
    public class OrigemDtoNull : OrigemDto
    {
        public override int Codigo => 0;
        public override String Descricao => String.Empty;
        public override String Historico => String.Empty;
    }
}
