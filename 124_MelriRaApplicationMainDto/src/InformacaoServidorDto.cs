using System;

namespace MelriRa.Application.Main.Dto
{
    public class InformacaoServidorDto
    {
        private string xmlKey = string.Empty;
        private string release = "0.0.0.0";

        public string XmlKey
        {
            get { return xmlKey; }
            set { xmlKey = value; }
        }

        public string Release
        {
            get { return release; }
            set { release = value; }
        }

        public DateTime DateTime { get; set; } = DateTime.MinValue;
    }
}
