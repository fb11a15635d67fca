/*
 * Complement section, filled through a fluent builder whose setters clean text before storing it.
 * Free text runs through the helper chain LimparEspacos, RemoverCaracteresEspeciaisParaNfe,
 * RemoverAcentos and Trim. The two observation setters then split that text into numbered ObsCont
 * or ObsFisco entries. The Texto properties rebuild readable text by reading those lists directly,
 * so each list must be non-null first. The lists are assigned by the observation setters when
 * given non-empty input, or by XML reading.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento
{
    public class Compl
    {
        [XmlElement(ElementName = "xCaracAd")]
        public string CaracteristicaAdicionalTransporte { get; set; }

        [XmlElement(ElementName = "xCaracSer")]
        public string CaracteristicaAdicionalServico { get; set; }

        [XmlElement(ElementName = "xEmi")]
        public string FuncionarioEmissor { get; set; }

        [XmlElement(ElementName = "fluxo")]
        public Fluxo Fluxo { get; set; }

        [XmlElement(ElementName = "Entrega")]
        public Entrega Entrega { get; set; }

        [XmlElement(ElementName = "origCalc")]
        public string origCalc { get; set; }

        [XmlElement(ElementName = "destCalc")]
        public string destCalc { get; set; }

        [XmlElement(ElementName = "xObs")]
        public string xObs { get; set; }

        [XmlElement(ElementName = "ObsCont")]
        public List<ObsCont> ObsCont { get; set; }

        /// <summary>
        /// Appends a space to each xTexto and passes the resulting array to LinhasParaTexto; a null
        /// ObsCont throws in Select.
        /// </summary>
        [XmlIgnore]
        public string ObsContTexto => (this.ObsCont.Select(x => $"{x.xTexto} ").ToArray())
           .LinhasParaTexto();

        [XmlElement(ElementName = "ObsFisco")]
        public List<ObsFisco> ObsFisco { get; set; }

        [XmlIgnore]
        public string ObsFiscoTexto => (this.ObsFisco.Select(x => $"{x.xTexto} ").ToArray())
           .LinhasParaTexto();

        /// <summary>
        /// Joins the ObsCont and ObsFisco texts, each built as above, with a spaced hyphen; both
        /// lists must be non-null.
        /// </summary>
        [XmlIgnore]
        public string ObsContFiscoTexto => $"{(this.ObsCont.Select(x => $"{x.xTexto} ").ToArray()).LinhasParaTexto()} - {(this.ObsFisco.Select(x => $"{x.xTexto} ").ToArray()).LinhasParaTexto()}";

        public static Compl Criar()
        {
            return new Compl();
        }

        public Compl ComCaracteristicaAdicionalTransporte(string caracteristicaAdicionalTransporte)
        {
            // IsEmptyUseNull runs last, after Trim, so it sees the fully cleaned text, and its
            // return value is what gets stored.
            this.CaracteristicaAdicionalTransporte = caracteristicaAdicionalTransporte
                                                         .LimparEspacos()
                                                         .RemoverCaracteresEspeciaisParaNfe()
                                                         .RemoverAcentos()
                                                         .Trim()
                                                         .IsEmptyUseNull();

            return this;
        }

        public Compl ComCaracteristicaAdicionalServico(string caracteristicaAdicionalServico)
        {
            this.CaracteristicaAdicionalServico = caracteristicaAdicionalServico.LimparEspacos()
                                                         .RemoverCaracteresEspeciaisParaNfe()
                                                         .RemoverAcentos()
                                                         .Trim()
                                                         .IsEmptyUseNull();

            return this;
        }

        public Compl ComFuncionarioEmissor(string funcionarioEmissor)
        {
            this.FuncionarioEmissor = funcionarioEmissor
                                         .LimparEspacos();

            return this;
        }

        public Compl ComEntrega(Entrega entrega)
        {
            this.Entrega = entrega;
            return this;
        }

        public Compl ComObservacaoContribuinte(string observacaoContribuinte)
        {
            // Null or empty input returns early and leaves ObsCont exactly as it was, including
            // null.
            if (string.IsNullOrEmpty(observacaoContribuinte))
            {
                return this;
            }

            // The cleaned text is cut with SplitInParts(160); the ObsFisco setter below uses 60
            // instead.
            var partes = observacaoContribuinte.LimparEspacos()
                .RemoverCaracteresEspeciaisParaNfe()
                .RemoverAcentos()
                .Trim()
                .SplitInParts(160)
                .ToListEmptyWhenNull();

            // Each call with text replaces any earlier entries instead of appending to them.
            this.ObsCont = new List<ObsCont>();

            // The 1-based i feeds the xCampo suffix through ToStringLeftZero(4), while partes[i -
            // 1] indexes the 0-based list, so i = 1 reads partes[0].
            for (int i = 1; i <= partes.Count; i++)
            {
                this.ObsCont.Add(new ObsCont
                                 {
                                     xCampo = $"ObsContr{i.ToStringLeftZero(4)}",
                                     xTexto = partes[i - 1].TrimStart().TrimEnd()
                                 });
            }

            return this;
        }

        public Compl ComObservacoesGerais(string observacoesGerais)
        {
            // CopiarTexto(0, 2000, true) runs before the special-character and accent removal, so
            // it works on the text as LimparEspacos left it.
            this.xObs = observacoesGerais.LimparEspacos()
                .CopiarTexto(0, 2000, true)
                .RemoverCaracteresEspeciaisParaNfe()
                .RemoverAcentos()
                .Trim()
                .IsEmptyUseNull();

            return this;
        }

        public Compl ComObservacaoFisco(string observacaoFisco)
        {
            // Same flow as ComObservacaoContribuinte, but with SplitInParts(60) and the ObsFisco
            // prefix; null or empty input leaves ObsFisco unchanged.
            if (string.IsNullOrEmpty(observacaoFisco))
            {
                return this;
            }

            var partes = observacaoFisco.LimparEspacos()
                                         .RemoverCaracteresEspeciaisParaNfe()
                                         .RemoverAcentos()
                                         .Trim()
                                         .SplitInParts(60)
                                         .ToListEmptyWhenNull();

            this.ObsFisco = new List<ObsFisco>();

            for (int i = 1; i <= partes.Count; i++)
            {
                this.ObsFisco.Add(new ObsFisco
                {
                    xCampo = $"ObsFisco{i.ToStringLeftZero(4)}",
                    xTexto = partes[i - 1].TrimStart().TrimEnd()
                });
            }

            return this;
        }
    }
}
