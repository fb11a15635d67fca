/*
 * Carries one history entry of a quotation: the situation reached, the user's name, the date and
 * time, and a note.
 */
using System;

namespace MelriRa.Application.Main.Dto.Compras.Cotacoes
{
    public class HistoricoCotacaoDto
    {
        public virtual SituacaoCotacaoDto Situacao { get; set; } = new SituacaoCotacaoDto();
        public virtual string NomeUsuario { get; set; } = string.Empty;
        public virtual DateTime DataHora { get; set; }
        public virtual string Observacao { get; set; } = string.Empty;
    }
}
