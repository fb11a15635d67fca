/*
 * Holds grupoAlterado, campoAlterado and valorAlterado as text, plus an optional item number.
 * Values are set directly or through Criar followed by Com... calls. Each Com... call assigns on
 * the receiver and returns a copy from Build, so a chain carries every earlier value forward. The
 * item number lives in NroItemAlterado and reaches the XML only through stringNroItemAlterado.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos
{
    public class InfCorrecao
    {
        private InfCorrecao(string grupoalterado, string campoalterado, string valoralterado, int nroitemalterado)
        {
            grupoAlterado = grupoalterado;
            campoAlterado = campoalterado;
            valorAlterado = valoralterado;
            NroItemAlterado = nroitemalterado;
        }

        /// <summary>
        /// Copies all four values into a new instance through the private constructor.
        /// </summary>
        protected InfCorrecao Build()
        {
            return new InfCorrecao(grupoAlterado, campoAlterado, valorAlterado, NroItemAlterado);
        }

        [XmlElement(ElementName = "grupoAlterado")]
        public string grupoAlterado { get; set; }

        [XmlElement(ElementName = "campoAlterado")]
        public string campoAlterado { get; set; }

        [XmlElement(ElementName = "valorAlterado")]
        public string valorAlterado { get; set; }

        [XmlIgnore]
        public int NroItemAlterado { get; set; }

        /// <summary>
        /// The getter returns null for zero or negative numbers, so the element is dropped: 0
        /// writes nothing and 2 writes "2". The setter maps null, empty or whitespace to 0.
        /// Otherwise it uses int.Parse with the current culture, which throws on non-numeric text.
        /// </summary>
        [XmlElement(ElementName = "nroItemAlterado")]
        public string stringNroItemAlterado
        {
            get { return NroItemAlterado > 0 ? NroItemAlterado.ToString() : null; }
            set { NroItemAlterado = (string.IsNullOrWhiteSpace(value)) ? 0 : int.Parse(value); }
        }

        /// <summary>
        /// The only parameterless constructor, so both Criar and deserialization start here with
        /// every field null or 0.
        /// </summary>
        public InfCorrecao()
        { }

        public static InfCorrecao Criar()
        {
            return new InfCorrecao();
        }

        public InfCorrecao ComgrupoAlterado(string grupoalterado)
        {
            grupoAlterado = grupoalterado;
            return Build();
        }

        public InfCorrecao ComcampoAlterado(string campoalterado)
        {
            campoAlterado = campoalterado;
            return Build();
        }

        public InfCorrecao ComvalorAlterado(string valoralterado)
        {
            valorAlterado = valoralterado;
            return Build();
        }

        public InfCorrecao ComNroItemAlterado(int nroitemalterado)
        {
            NroItemAlterado = nroitemalterado;
            return Build();
        }
    }
}
