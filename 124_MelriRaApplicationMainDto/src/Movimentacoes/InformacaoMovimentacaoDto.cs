/*
 * Identifies a movement by Id, Numero and Versao, where Numero starts at long.MinValue rather than
 * zero.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    using System;

    using NullGuard;

    public class InformacaoMovimentacaoDto
    {
        public string Id { get; set; } = string.Empty;

        public long Numero { get; set; } = long.MinValue;

        public TimeSpan Versao { get; set; } = TimeSpan.Zero;
    }
}
