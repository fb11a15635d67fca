/*
 * Pairs the service description with a quantity block that is omitted when null.
 * ComDescricaoServico passes the text through HelperString.LimparEspacos, while
 * ComInformacaoQuantidade stores the InfQ reference as given.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal
{
    public class InfServico
    {
        [XmlElement(ElementName = "xDescServ")]
        public string DescricaoServico { get; set; }

        [XmlElement(ElementName = "infQ")]
        public InfQ InformacaoQuantidade { get; set; }

        public static InfServico Criar()
        {
            return new InfServico();
        }

        public InfServico ComDescricaoServico(string descricaoServico)
        {
            DescricaoServico = HelperString.LimparEspacos(descricaoServico);
            return this;
        }

        public InfServico ComInformacaoQuantidade(InfQ informacaoQuantidade)
        {
            InformacaoQuantidade = informacaoQuantidade;
            return this;
        }
    }
}
