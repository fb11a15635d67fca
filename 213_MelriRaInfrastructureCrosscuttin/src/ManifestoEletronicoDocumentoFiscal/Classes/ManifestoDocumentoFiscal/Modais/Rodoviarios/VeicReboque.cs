/*
 * Describes a trailer vehicle for the road modal: internal code, plate, RENAVAM, tare, capacities,
 * owner, body type, state and port agency code, each bound to an XML element. It is filled through
 * Criar and Com methods. Every Com writes one value to this instance and returns a copy built by
 * Build through the private all-fields constructor. Capacities are kept as ints the serializer
 * skips, and string shadows decide whether capKG and capM3 appear.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios
{
    public class VeicReboque
    {
        
        private VeicReboque(string cint, string placa, string renavam, int tara, int capkg, int capm3, Prop prop, string tpcar, string uf, string codagporto)
        {
            cInt = cint;
            Placa = placa;
            Renavam = renavam;
            Tara = tara;
            CapKG = capkg;
            CapM3 = capm3;
            Prop = prop;
            this.tpCar = tpcar;
            Uf = uf;
            CodAgPorto = codagporto;
        }

        /// <summary>
        /// A new field must be added both to the private constructor and to this call, otherwise
        /// every Com call drops it on the returned copy.
        /// </summary>
        protected VeicReboque Build()
            => new VeicReboque(cInt, Placa, Renavam,Tara, CapKG, CapM3, Prop, tpCar, Uf,CodAgPorto);

        [XmlElement(ElementName = "cInt")] public string cInt { get; set; }

        [XmlElement(ElementName = "placa")] public string Placa { get; set; }

        [XmlElement(ElementName = "RENAVAM")] public string Renavam { get; set; }

        /// <summary>
        /// Tara is a plain int element, so it is always written, even as 0, unlike the capacities.
        /// </summary>
        [XmlElement(ElementName = "tara")] public int Tara { get; set; }

        [XmlIgnore] public int CapKG { get; set; }

        [XmlElement(ElementName = "capKG")]
        public string stringCapKg
        {
            // 0 yields null and omits capKG; 3000 writes 3000, with no padding or separators.
            get => CapKG == 0 ? default : CapKG.ToString();
            // Convert.ToInt32 maps a null value to 0 and throws FormatException on non-numeric
            // text.
            set => CapKG = Convert.ToInt32(value);
        }

        [XmlIgnore] public int CapM3 { get; set; }

        [XmlElement(ElementName = "capM3")]
        public string stringCapM3
        {
            // Same rule as capKG: 0 omits capM3, and other values are written as plain integers.
            get => CapM3 == 0 ? default : CapM3.ToString();
            set => CapM3 = Convert.ToInt32(value);
        }

        [XmlElement(ElementName = "prop")] public Prop Prop { get; set; }

        [XmlElement(ElementName = "tpCar")] public string tpCar { get; set; }

        [XmlElement(ElementName = "UF")] public string Uf { get; set; }

        [XmlElement(ElementName = "codAgPorto")] public string CodAgPorto { get; set; }

        private VeicReboque()
        {
        }
        public static VeicReboque Criar()
            => new VeicReboque();

        public VeicReboque ComcInt(string cint)
        {
            this.cInt = HelperString.LimparEspacos(cint);
            return Build();
        }

        public VeicReboque ComPlaca(string placa)
        {
            this.Placa = HelperString.LimparEspacos(placa);
            return Build();
        }

        public VeicReboque ComRenavam(string renavam)
        {
            this.Renavam = HelperString.LimparEspacos(renavam);
            return Build();
        }

        public VeicReboque ComTara(int tara)
        {
            this.Tara = tara;
            return Build();
        }

        public VeicReboque ComCapKG(int capkg)
        {
            this.CapKG = capkg;
            return Build();
        }

        public VeicReboque ComCapM3(int capm3)
        {
            this.CapM3 = capm3;
            return Build();
        }

        /// <summary>
        /// Prop is stored by reference and shared by all copies in the chain.
        /// </summary>
        public VeicReboque ComProp(Prop prop)
        {
            this.Prop = prop;
            return Build();
        }

        public VeicReboque ComtpCar(string tpcar)
        {
            this.tpCar = HelperString.LimparEspacos(tpcar);
            return Build();
        }

        public VeicReboque ComUf(string uf)
        {
            // Unlike the other string setters, the state is stored without LimparEspacos.
            this.Uf = uf;
            return Build();
        }

        public VeicReboque ComCodAgPorto(string codagporto)
        {
            this.CodAgPorto = HelperString.LimparEspacos(codagporto);
            return Build();
        }

    }
}
