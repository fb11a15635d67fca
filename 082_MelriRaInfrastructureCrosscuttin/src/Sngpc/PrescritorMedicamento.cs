/*
 * Prescriber data for a consumer sale. Only the name is altered, via HelperString.RemoverAcentos,
 * and the other three values are stored exactly as given.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    public class PrescritorMedicamento
    {
        public PrescritorMedicamento()
        {
        }

        /// <summary>
        /// All four arguments are strings, so the caller must finish any number or code formatting
        /// beforehand.
        /// </summary>
        public PrescritorMedicamento(string nomePrescritor, string numeroRegistroProfissional, string conselhoProfissional, string ufConselho)
        {
            NomePrescritor = HelperString.RemoverAcentos(nomePrescritor);
            NumeroRegistroProfissional = numeroRegistroProfissional;
            ConselhoProfissional = conselhoProfissional;
            UFConselho = ufConselho;
        }

        [XmlElement(ElementName = "nomePrescritor")]
        public string NomePrescritor { get; set; }
        [XmlElement(ElementName = "numeroRegistroProfissional")]
        public string NumeroRegistroProfissional { get; set; }
        [XmlElement(ElementName = "conselhoProfissional")]
        public string ConselhoProfissional { get; set; }
        [XmlElement(ElementName = "UFConselho")]
        public string UFConselho { get; set; }
    }
}
