/*
 * Plain data holder pairing an identifier, a user string, a decimal amount, a timestamp and a kind
 * string. Its strings start empty rather than null.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
    public class ItemEstornarMesaContaCreditoDto
    {
        string id = string.Empty;
        string usuario = string.Empty;
        string especie = string.Empty;

        public string Id
        {
            get => id;
            set => id = value;
        }
        public string Usuario
        {
            get => usuario;
            set => usuario = value;
        }
        public decimal Valor { get; set; }
        /// <summary>
        /// A new instance reports DateTime.MinValue here until a caller assigns a time, because
        /// DateTime cannot hold null.
        /// </summary>
        public DateTime DataHora { get; set; } = DateTime.MinValue;
        public string Especie
        {
            get => especie;
            set => especie = value;
        }
    }
}
