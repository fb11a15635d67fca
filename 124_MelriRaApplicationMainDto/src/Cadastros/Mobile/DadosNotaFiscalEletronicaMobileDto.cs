/*
 * Groups the PDF, XML and boleto strings of an electronic invoice. All three start empty and their
 * setters throw ArgumentNullException on null, so reads never return null.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class DadosNotaFiscalEletronicaMobileDto
    {
        string _pdf = string.Empty;
        string _xml = string.Empty;
        string _boleto = string.Empty;

        public string Pdf { get => _pdf; set => _pdf = value ?? throw new ArgumentNullException(nameof(value)); }
        public string Xml { get => _xml; set => _xml = value ?? throw new ArgumentNullException(nameof(value)); }
        public string Boleto { get => _boleto; set => _boleto = value ?? throw new ArgumentNullException(nameof(value)); }
    }
}
