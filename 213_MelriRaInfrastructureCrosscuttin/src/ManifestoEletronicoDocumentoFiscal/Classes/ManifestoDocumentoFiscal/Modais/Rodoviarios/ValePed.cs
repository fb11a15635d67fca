/*
 * Models the toll-voucher block: a list of disp entries and a vehicle-combination category. The
 * category's integer code is kept out of the XML, and a string shadow writes categCombVeic
 * instead. Values are set through Criar and Com methods that return Build copies.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios
{
    public class ValePed
    {
        private ValePed(List<Disp> disp, int tipoCategoriaCombinacaoVeicularCodigo)
        {
            Disp = disp;
            TipoCategoriaCombinacaoVeicularCodigo = tipoCategoriaCombinacaoVeicularCodigo;
        }

        protected ValePed Build()
            => new ValePed(Disp, TipoCategoriaCombinacaoVeicularCodigo);

        [XmlElement(ElementName = "disp")] public List<Disp> Disp { get; set; }

        [XmlIgnore]
        public int TipoCategoriaCombinacaoVeicularCodigo { get; set; }

        [XmlElement(ElementName = "categCombVeic")]
        public string TipoCategoriaCombinacaoVeicular
        {
            // Pads to two digits, so code 2 writes 02 and code 11 writes 11; code 0 returns null
            // and the element is omitted.
            get => TipoCategoriaCombinacaoVeicularCodigo == 0 ? default : TipoCategoriaCombinacaoVeicularCodigo.ToString("00");
            // A null element value becomes 0 through Convert.ToInt32; non-numeric text throws
            // FormatException.
            set => TipoCategoriaCombinacaoVeicularCodigo = Convert.ToInt32(value);
        }

        private ValePed()
        {
        }

        public static ValePed Criar()
            => new ValePed();

        public ValePed ComDisp(List<Disp> disp)
        {
            Disp = disp;
            return Build();
        }

        public ValePed ComTipoCategoriaCombinacaoVeicularCodigo(int tipoCategoriaCombinacaoVeicularCodigo)
        {
            TipoCategoriaCombinacaoVeicularCodigo = tipoCategoriaCombinacaoVeicularCodigo;
            return Build();
        }
    }
}
