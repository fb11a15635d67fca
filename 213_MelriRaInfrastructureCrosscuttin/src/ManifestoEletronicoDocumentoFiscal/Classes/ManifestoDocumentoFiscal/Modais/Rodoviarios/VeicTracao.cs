/*
 * Describes the traction vehicle of the road modal: internal code, plate, RENAVAM, tare,
 * capacities, owner, driver list, wheel-set type, body type and state, each mapped to an XML
 * element. A Criar-then-Com fluent chain fills it. Each Com stores one value on this instance and
 * returns a copy from Build through the private all-fields constructor. Capacities are ints hidden
 * from the serializer, with string shadows that omit capKG and capM3 when they are 0.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios
{
    public class VeicTracao
    {

        private VeicTracao(string cint, string placa, string renavam, int tara, int capkg, int capm3, Prop prop, List<Condutor> condutor, string tprod, string tpcar, string uf)
        {
            cInt = cint;
            Placa = placa;
            Renavam = renavam;
            Tara = tara;
            CapKG = capkg;
            CapM3 = capm3;
            Prop = prop;
            Condutor = condutor;
            tpRod = tprod;
            tpCar = tpcar;
            Uf = uf;
        }

        /// <summary>
        /// Every field must appear in this call; any field left out would be reset on the copy that
        /// each Com returns.
        /// </summary>
        protected VeicTracao Build()
            => new VeicTracao(cInt, Placa, Renavam, Tara, CapKG, CapM3, Prop, Condutor, tpRod, tpCar, Uf);

        [XmlElement(ElementName = "cInt")] public string cInt { get; set; }

        [XmlElement(ElementName = "placa")] public string Placa { get; set; }

        [XmlElement(ElementName = "RENAVAM")] public string Renavam { get; set; }

        /// <summary>
        /// Always serialized, including 0, since it has no string shadow.
        /// </summary>
        [XmlElement(ElementName = "tara")] public int Tara { get; set; }

        [XmlIgnore] public int CapKG { get; set; }

        [XmlElement(ElementName = "capKG")]
        public string stringCapKg
        {
            // 0 returns null, so capKG is left out; any other value is written with int.ToString,
            // so 15000 becomes 15000.
            get => CapKG == 0 ? default : CapKG.ToString();
            // A null value becomes 0, and non-numeric text throws FormatException.
            set => CapKG = Convert.ToInt32(value);
        }

        [XmlIgnore] public int CapM3 { get; set; }

        [XmlElement(ElementName = "capM3")]
        public string stringCapM3
        {
            // 0 omits capM3; other values are written as plain integers.
            get => CapM3 == 0 ? default : CapM3.ToString();
            set => CapM3 = Convert.ToInt32(value);
        }

        [XmlElement(ElementName = "prop")] public Prop Prop { get; set; }

        /// <summary>
        /// Serialized as one condutor element per list item, with no wrapper element; a null list
        /// writes none.
        /// </summary>
        [XmlElement(ElementName = "condutor")] public List<Condutor> Condutor { get; set; }

        [XmlElement(ElementName = "tpRod")] public string tpRod { get; set; }

        [XmlElement(ElementName = "tpCar")] public string tpCar { get; set; }

        [XmlElement(ElementName = "UF")] public string Uf { get; set; }

        private VeicTracao()
        {
        }
        public static VeicTracao Criar()
            => new VeicTracao();

        public VeicTracao ComcInt(string cint)
        {
            this.cInt = HelperString.LimparEspacos(cint);
            return Build();
        }

        public VeicTracao ComPlaca(string placa)
        {
            this.Placa = HelperString.LimparEspacos(placa);
            return Build();
        }

        public VeicTracao ComRenavam(string renavam)
        {
            this.Renavam = HelperString.LimparEspacos(renavam);
            return Build();
        }

        public VeicTracao ComTara(int tara)
        {
            this.Tara = tara;
            return Build();
        }

        public VeicTracao ComCapKG(int capkg)
        {
            this.CapKG = capkg;
            return Build();
        }

        public VeicTracao ComCapM3(int capm3)
        {
            this.CapM3 = capm3;
            return Build();
        }

        public VeicTracao ComProp(Prop prop)
        {
            this.Prop = prop;
            return Build();
        }

        public VeicTracao ComCondutor(List<Condutor> condutor)
        {
            // The list is kept by reference, so the caller and every later copy share it.
            this.Condutor = condutor;
            return Build();
        }

        public VeicTracao ComtpRod(string tprod)
        {
            this.tpRod = HelperString.LimparEspacos(tprod);
            return Build();
        }

        public VeicTracao ComtpCar(string tpcar)
        {
            this.tpCar = HelperString.LimparEspacos(tpcar);
            return Build();
        }

        public VeicTracao ComUf(string uf)
        {
            // Stored as given, without the LimparEspacos cleaning the other string setters apply.
            this.Uf = uf;
            return Build();
        }
    }
}
