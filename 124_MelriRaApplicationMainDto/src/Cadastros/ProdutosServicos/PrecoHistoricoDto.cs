/*
 * Holds one price entry with a user name and a date, which default to empty text and
 * DateTime.MinValue.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class PrecoHistoricoDto
    {
        public decimal Preco { get; set; }

        public string NomeUsuario { get; set; } = string.Empty;
        
        public DateTime Data { get; set; } = DateTime.MinValue;
    }
}
