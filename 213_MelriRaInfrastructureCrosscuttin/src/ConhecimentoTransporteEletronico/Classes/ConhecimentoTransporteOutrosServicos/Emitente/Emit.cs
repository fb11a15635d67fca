/*
 * Describes the issuing party for XML serialization and fills it through a fluent builder in which
 * each Com method returns the same instance. Registration numbers and names pass through
 * HelperString.LimparEspacos. The CNPJ, the address and the CRT are stored exactly as given. The
 * address is an EnderBaseCteOs that is built separately and attached by reference, so later
 * changes to that object show up here.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Base;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Emitente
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

        [XmlElement(ElementName = "enderEmit")]
        public EnderBaseCteOs Endereco { get; set; }

        /// <summary>
        /// Crt is an int, so an unset value is still written as 0.
        /// </summary>
        [XmlElement(ElementName = "CRT")]
        public int Crt { get; set; }

        public static Emit Criar()
        => new Emit();

        public Emit ComCnpj(string cnpj)
        {
            // The CNPJ gets no cleaning, so the caller must pass it already in its final form.
            this.Cnpj = cnpj;

            return this;
        }

        public Emit ComIe(string ie)
        {
            this.Ie = HelperString.LimparEspacos(ie);

            return this;
        }

        public Emit ComIeSt(string ieSt)
        {
            this.IeSt = HelperString.LimparEspacos(ieSt);

            return this;
        }

        public Emit ComNome(string nome)
        {
            this.Nome = HelperString.LimparEspacos(nome);

            return this;
        }

        public Emit ComFantasia(string fantasia)
        {
            this.Fantasia = HelperString.LimparEspacos(fantasia);

            return this;
        }

        public Emit ComEndereco(EnderBaseCteOs endereco)
        {
            this.Endereco = endereco;

            return this;
        }

        public Emit ComCrt(int crt)
        {
            this.Crt = crt;

            return this;
        }
    }
}
