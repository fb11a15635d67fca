/*
 * XML models for cargo insurance, in which Seg groups a responsible party (InfResp), an insurer
 * (InfSeg) and the nApol and nAver numbers. All three classes follow the same pattern: Criar
 * returns an empty instance, and each Com* call sets the value on the receiver and returns a new
 * copy from Build. Seg's copies keep the same InfResp and InfSeg objects, so a later change to
 * those shows through every copy.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.SeguroCarga
{
    public class InfResp
    {
        private InfResp(int respseg, string cnpj, string cpf)
        {
            respSeg = respseg;
            Cnpj = cnpj;
            Cpf = cpf;
        }

        protected InfResp Build()
        {
            return new InfResp(respSeg, Cnpj, Cpf);
        }
        [XmlElement(ElementName = "respSeg")]
        public int respSeg { get; set; }
        [XmlElement(ElementName = "CNPJ")]
        public string Cnpj { get; set; }
        [XmlElement(ElementName = "CPF")]
        public string Cpf { get; set; }
        private InfResp()
        {
        }

        public static InfResp Criar()
        {
            return new InfResp();
        }

        public InfResp ComrespSeg(int respseg)
        {
            respSeg = respseg;
            return Build();
        }

        /// <summary>
        /// A null document returns an unchanged copy. An 11-character value is stored as Cpf and
        /// any other length as Cnpj, so 11 digits go to CPF and 14 digits to CNPJ. The other field
        /// is not cleared, so two calls with different lengths leave both set on the receiver.
        /// </summary>
        public InfResp ComDocumento(string documento)
        {
            if (HelperObject.IsNull(documento))
                return Build();

            if (documento.Length == 11)
                Cpf = documento;
            else
                Cnpj = documento;

            return Build();
        }
    }

    public class InfSeg
    {
        private InfSeg(string xseg, string cnpj)
        {
            xSeg = xseg;
            Cnpj = cnpj;
        }

        private InfSeg()
        {
        }

        [XmlElement(ElementName = "xSeg")]
        public string xSeg { get; set; }

        [XmlElement(ElementName = "CNPJ")]
        public string Cnpj { get; set; }

        protected InfSeg Build()
        {
            return new InfSeg(xSeg, Cnpj);
        }

        public static InfSeg Criar()
        {
            return new InfSeg();
        }

        public InfSeg ComxSeg(string xseg)
        {
            xSeg = HelperString.LimparEspacos(xseg);
            return Build();
        }

        /// <summary>
        /// Unlike ComxSeg, this stores the CNPJ as given, without HelperString.LimparEspacos.
        /// </summary>
        public InfSeg ComCnpj(string cnpj)
        {
            Cnpj = cnpj;
            return Build();
        }

    }

    public class Seg
    {
        private Seg()
        {
        }

        private Seg(InfResp infresp, InfSeg infseg, string napol, string naver)
        {
            InfResp = infresp;
            InfSeg = infseg;
            nApol = napol;
            nAver = naver;
        }

        [XmlElement(ElementName = "infResp")]
        public InfResp InfResp { get; set; }
        [XmlElement(ElementName = "infSeg")]
        public InfSeg InfSeg { get; set; }
        [XmlElement(ElementName = "nApol")]
        public string nApol { get; set; }
        [XmlElement(ElementName = "nAver")]
        public string nAver { get; set; }

        /// <summary>
        /// Copies only references, so the new Seg points at the same InfResp and InfSeg objects as
        /// this one.
        /// </summary>
        protected Seg Build()
        {
            return new Seg(InfResp, InfSeg, nApol, nAver);
        }

        public static Seg Criar()
        {
            return new Seg();
        }

        public Seg ComInfResp(InfResp infresp)
        {
            InfResp = infresp;
            return Build();
        }

        public Seg ComInfSeg(InfSeg infseg)
        {
            InfSeg = infseg;
            return Build();
        }

        public Seg ComnApol(string napol)
        {
            nApol = HelperString.LimparEspacos(napol);
            return Build();
        }

        public Seg ComnAver(string naver)
        {
            nAver = HelperString.LimparEspacos(naver);
            return Build();
        }
    }
}
