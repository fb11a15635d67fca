using System;

namespace MelriRa.Application.Main.Dto.Compras.Cotacoes
{
    /// <summary>
    /// The situation of a quotation as the screens carry it: its code, text, colour and the verb of
    /// its command.
    /// </summary>
    public class SituacaoCotacaoDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual string Cor { get; set; } = string.Empty;
        public virtual string DescricaoComando { get; set; } = string.Empty;
    }
}
