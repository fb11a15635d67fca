/*
 * A null-object SegmentacaoDto whose getters return DateTime.MinValue, false for the alert flag,
 * and a fresh TipoSegmentacaoDtoNull on every read.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class SegmentacaoDtoNull : SegmentacaoDto
    {
        public override DateTime Data => DateTime.MinValue;
        public override bool AlertarOperadorAoIndicarNaMovimentacao => false;
        public override TipoSegmentacaoDto Tipo => new TipoSegmentacaoDtoNull();
    }
}
