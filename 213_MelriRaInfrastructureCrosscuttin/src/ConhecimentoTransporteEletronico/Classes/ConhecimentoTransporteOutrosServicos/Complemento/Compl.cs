/*
 * Builds the complement block: characteristics, issuer, general notes and two lists of tagged
 * observations. The text setters clean their input and then apply IsEmptyUseNull. The observation
 * setters split cleaned text into pieces, 160 characters for taxpayer notes and 60 for tax
 * authority notes, and store each piece as a numbered ObsCont or ObsFisco entry. The Texto
 * properties join those pieces back together for display.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Complemento
{
    public class Compl
    {
        /// <summary>
        /// Caracteristicas Adicionais do Transporte.
        /// </summary>
        [XmlElement(ElementName = "xCaracAd")]
        public string CaracteristicaAdicionalTransporte { get; set; }

        /// <summary>
        /// Caracteristicas Adicionais do Serviço.
        /// </summary>
        [XmlElement(ElementName = "xCaracSer")]
        public string CaracteristicaAdicionalServico { get; set; }

        /// <summary>
        /// Funcionario Emissor
        /// </summary>
        [XmlElement(ElementName = "xEmi")]
        public string FuncionarioEmissor { get; set; }

        /// <summary>
        /// Observações gerais
        /// </summary>
        [XmlElement(ElementName = "xObs")]
        public string xObs { get; set; }

        [XmlElement(ElementName = "ObsCont")]
        public List<ObsCont> ObsCont { get; set; }

        /// <summary>
        /// LinhasParaTexto receives each entry's text with a trailing space. Read this only after
        /// ObsCont is set, because Select on a null list throws.
        /// </summary>
        [XmlIgnore]
        public string ObsContTexto => HelperString.LinhasParaTexto(this.ObsCont.Select(x => $"{x.xTexto} ").ToArray());

        [XmlElement(ElementName = "ObsFisco")]
        public List<ObsFisco> ObsFisco { get; set; }

        [XmlIgnore]
        public string ObsFiscoTexto => HelperString.LinhasParaTexto(this.ObsFisco.Select(x => $"{x.xTexto} ").ToArray());

        /// <summary>
        /// Joins the taxpayer text and the tax authority text with " - " between them, so both
        /// lists must be set.
        /// </summary>
        [XmlIgnore]
        public string ObsContFiscoTexto => $"{HelperString.LinhasParaTexto(this.ObsCont.Select(x => $"{x.xTexto} ").ToArray())} - {HelperString.LinhasParaTexto(this.ObsFisco.Select(x => $"{x.xTexto} ").ToArray())}";

        public static Compl Criar()
        => new Compl();

        /// <summary>
        /// Caracteristicas Adicionais do Transporte.
        /// </summary>
        public Compl ComCaracteristicaAdicionalTransporte(string caracteristicaAdicionalTransporte)
        {
            // Cleaning runs in this order: LimparEspacos, RemoverCaracteresEspeciaisParaNfe,
            // RemoverAcentos, Trim, IsEmptyUseNull. The same chain is used for service
            // characteristics and general notes.
            this.CaracteristicaAdicionalTransporte = (HelperString.LimparEspacos(caracteristicaAdicionalTransporte)).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos().Trim().IsEmptyUseNull();

            return this;
        }

        /// <summary>
        /// Caracteristicas Adicionais do Serviço.
        /// </summary>
        public Compl ComCaracteristicaAdicionalServico(string caracteristicaAdicionalServico)
        {
            this.CaracteristicaAdicionalServico = (HelperString.LimparEspacos(caracteristicaAdicionalServico)).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos().Trim().IsEmptyUseNull();

            return this;
        }

        /// <summary>
        /// Funcionario Emissor
        /// </summary>
        public Compl ComFuncionarioEmissor(string funcionarioEmissor)
        {
            // Only LimparEspacos is applied here, so accents and special characters in the issuer
            // name are kept.
            this.FuncionarioEmissor = HelperString.LimparEspacos(funcionarioEmissor);

            return this;
        }

        /// <summary>
        /// Observações gerais
        /// </summary>
        public Compl ComObservacoesGerais(string observacoesGerais)
        {
            this.xObs = (HelperString.LimparEspacos(observacoesGerais)).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos().Trim().IsEmptyUseNull();

            return this;
        }

        public Compl ComObservacaoContribuinte(string observacaoContribuinte)
        {
            // Null or empty input returns at once and leaves any earlier ObsCont list untouched.
            if (string.IsNullOrEmpty(observacaoContribuinte))
            {
                return this;
            }

            // The text is cleaned by the same chain and passed to SplitInParts with a size of 160.
            var retorno = ((HelperString.LimparEspacos(observacaoContribuinte)).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos().Trim().SplitInParts(160)).ToListEmptyWhenNull();

            // A new list replaces any earlier one, so a second call overwrites the entries instead
            // of appending to them.
            this.ObsCont = new List<ObsCont>();

            // i runs from 1 to the piece count and, through ToStringLeftZero(4), forms the suffix
            // after ObsContr, while retorno[i - 1] maps back to the zero-based list.
            for (int i = 1; i <= retorno.Count; i++)
            {
                this.ObsCont.Add(new ObsCont
                {
                    xCampo = $"ObsContr{i.ToStringLeftZero(4)}",
                    xTexto = retorno[i - 1].TrimStart().TrimEnd()
                });
            }

            return this;
        }

        public Compl ComObservacaoFisco(string observacaoFisco)
        {
            if (string.IsNullOrEmpty(observacaoFisco))
            {
                return this;
            }

            // A size of 60 gives more and shorter ObsFisco entries than the taxpayer notes get
            // from the same text.
            var retorno = ((HelperString.LimparEspacos(observacaoFisco)).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos().Trim().SplitInParts(60)).ToListEmptyWhenNull();

            this.ObsFisco = new List<ObsFisco>();

            for (int i = 1; i <= retorno.Count; i++)
            {
                this.ObsFisco.Add(new ObsFisco
                {
                    xCampo = $"ObsFisco{i.ToStringLeftZero(4)}",
                    xTexto = retorno[i - 1].TrimStart().TrimEnd()
                });
            }
            return this;
        }
    }
}
