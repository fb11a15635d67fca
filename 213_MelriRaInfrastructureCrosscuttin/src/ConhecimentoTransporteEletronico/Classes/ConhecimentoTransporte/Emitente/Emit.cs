/*
 * Builds the issuer block for XML serialization through Criar and chained Com setters that return
 * the same instance. Unlike the other party blocks, it has no CPF element and no choice of
 * document type. The CNPJ is stored as passed, while IE, IEST, name and trade name go through
 * HelperString.LimparEspacos.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Emitente 
{
    public class Emit
    {
        [XmlElement(ElementName = "CNPJ")]
        public string Cnpj { get; set; }

        [XmlElement(ElementName = "IE")]
        public string Ie { get; set; }

        [XmlElement(ElementName = "IEST")]
        public string IeSt { get; set; }

        [XmlElement(ElementName = "xNome")]
        public string Nome { get; set; }

        [XmlElement(ElementName = "xFant")]
        public string Fantasia { get; set; }

        /// <summary>
        /// The address is written as enderEmit, and ComEndereco stores the object it is given
        /// without changing it.
        /// </summary>
        [XmlElement(ElementName = "enderEmit")]
        public EnderBase Endereco { get; set; }

        /// <summary>
        /// CRT is an int, so XmlSerializer always writes it, as 0 when ComCrt is never called.
        /// </summary>
        [XmlElement(ElementName = "CRT")]
        public int CRT { get; set; }

        public static Emit Criar()
        {
            return new Emit();
        }

        public Emit ComCnpj(string cnpj)
        {
            Cnpj = cnpj;
            return this;
        }

        public Emit ComIe(string ie)
        {
            Ie = HelperString.LimparEspacos(ie);
            return this;
        }

        public Emit ComIeSt(string ieSt)
        {
            IeSt = HelperString.LimparEspacos(ieSt);
            return this;
        }

        public Emit ComNome(string nome)
        {
            Nome = HelperString.LimparEspacos(nome);
            return this;
        }

        public Emit ComFantasia(string fantasia)
        {
            Fantasia = HelperString.LimparEspacos(fantasia);
            return this;
        }

        public Emit ComEndereco(EnderBase endereco)
        {
            Endereco = endereco;
            return this;
        }

        public Emit ComCrt(int crt)
        {
            CRT = crt;
            return this;
        }

    }
}
