/*
 * Describes a vehicle owner for XML: identification, charter authorization, state registration,
 * name, IE, UF and owner type. The Com methods pass text inputs through HelperString helpers,
 * while Uf and TipoProprietario are stored unchanged.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal
{
    public class Prop
    {
        /// <summary>
        /// ComDocumento fills only one of Cpf and Cnpj per call. The other stays null and is not
        /// written.
        /// </summary>
        [XmlElement(ElementName = "CPF")]
        public string Cpf { get; set; }

        [XmlElement(ElementName = "CNPJ")]
        public string Cnpj { get; set; }

        [XmlElement(ElementName = "TAF")]
        public string TermoAutorizacaoFretamento { get; set; }

        [XmlElement(ElementName = "NroRegEstadual")]
        public string NumeroRegistroEstadual { get; set; }

        [XmlElement(ElementName = "xNome")]
        public string RazaoSocialNomeProprietario { get; set; }

        [XmlElement(ElementName = "IE")]
        public string Ie { get; set; }

        [XmlElement(ElementName = "UF")]
        public string Uf { get; set; }

        /// <summary>
        /// Always written, 0 included, as the plain integer passed to ComTipoProprietario.
        /// </summary>
        [XmlElement(ElementName = "tpProp")]
        public int TipoProprietario { get; set; }

        public static Prop Criar()
        {
            return new Prop();
        }

        public Prop ComDocumento(string documento)
        {
            // The length of the result from HelperString.RemoveCaracteresAlfanumerico decides the
            // element. Exactly 11 characters go to Cpf; any other length, 14 or even 0, goes to
            // Cnpj. Neither property is cleared, so two calls with documents of different lengths
            // leave both set.
            var cpfCnpj = HelperString.RemoveCaracteresAlfanumerico(documento);
            if (cpfCnpj.Length == 11)
                Cpf = cpfCnpj;
            else
                Cnpj = cpfCnpj;
            return this;
        }

        public Prop ComTermoAutorizacaoFretamento(string termoAutorizacaoFretamento)
        {
            TermoAutorizacaoFretamento = HelperString.LimparEspacos(termoAutorizacaoFretamento);
            return this;
        }

        public Prop ComNumeroRegistroEstadual(string numeroRegistroEstadual)
        {
            NumeroRegistroEstadual = HelperString.LimparEspacos(numeroRegistroEstadual);
            return this;
        }

        public Prop ComRazaoSocialNomeProprietario(string razaoSocialNomeProprietario)
        {
            RazaoSocialNomeProprietario = HelperString.LimparEspacos(razaoSocialNomeProprietario);
            return this;
        }

        public Prop ComIe(string ie)
        {
            Ie = HelperString.LimparEspacos(ie);
            return this;
        }

        public Prop ComUf(string uf)
        {
            Uf = uf;
            return this;
        }

        public Prop ComTipoProprietario(int tipoProprietario)
        {
            TipoProprietario = tipoProprietario;
            return this;
        }
    }
}
