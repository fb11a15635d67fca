/*
 * Groups the invoice (fat) and its installments (dup) for the billing section. Both are set
 * through the chained Com methods.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal.Cobrancas
{
    [System.Serializable]
    public class Cobr
    {
        [XmlElement(ElementName = "fat")]
        public Fat DadosFatura { get; set; }

        /// <summary>
        /// Each item is written as its own dup element with no wrapper, and a null list writes
        /// none. ComDuplicatas stores the caller's list reference, so later changes to that list
        /// show up in the output.
        /// </summary>
        [XmlElement(ElementName = "dup")]
        public List<Dup> Duplicatas { get; set; }

        public static Cobr Criar()
        {
            return new Cobr();
        }

        public Cobr ComDadosFatura(Fat dadosFatura)
        {
            DadosFatura = dadosFatura;
            return this;
        }

        public Cobr ComDuplicatas(List<Dup> duplicatas)
        {
            Duplicatas = duplicatas;
            return this;
        }
    }
}
