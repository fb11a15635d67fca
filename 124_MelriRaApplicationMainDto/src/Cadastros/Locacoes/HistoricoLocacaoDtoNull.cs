/*
 * Null object for a history entry: reads return DateTime.MinValue, empty strings, and a new blank
 * SituacaoLocacaoDto on every access, so callers never see null.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Locacoes
{
    public class HistoricoLocacaoDtoNull : HistoricoLocacaoDto
    {
        public override DateTime DataHora => DateTime.MinValue;
        public override string Usuario => string.Empty;
        public override SituacaoLocacaoDto NovaSituacaoLocacao => new SituacaoLocacaoDto();
        public override string SituacaoAntiga => string.Empty;
        public override string Observacao => string.Empty;
    }
}
