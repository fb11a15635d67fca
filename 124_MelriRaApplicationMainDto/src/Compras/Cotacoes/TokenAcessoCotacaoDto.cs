using System;

namespace MelriRa.Application.Main.Dto.Compras.Cotacoes
{
    /// <summary>
    /// The token a supplier answers a quotation with, and until when it is valid.
    /// </summary>
    public class TokenAcessoCotacaoDto
    {
        public virtual string Valor { get; set; } = string.Empty;
        public virtual DateTime DataExpiracao { get; set; }
        public virtual bool EstaExpirado { get; set; }
    }
}
