/*
 * Identifies a delivery person by document and name, both starting empty and refusing null, next
 * to the long NumeroMesaContaPedirMenu, which defaults to 0.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class EntregadorDto
    {
        private string _documento = string.Empty;
        private string _nome = string.Empty;

        public long NumeroMesaContaPedirMenu { get; set; }
        public string Documento { get => _documento; set => _documento = value ?? throw new ArgumentNullException(nameof(value)); }
        public string Nome { get => _nome; set => _nome = value ?? throw new ArgumentNullException(nameof(value)); }
    }
}
