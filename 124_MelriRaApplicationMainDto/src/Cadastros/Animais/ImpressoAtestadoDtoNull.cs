/*
 * Placeholder atestado print record whose every overridden property reads as an empty string,
 * false or DateTime.MinValue, so code that fills or prints a certificate can take it in place of a
 * null reference.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    public class ImpressoAtestadoDtoNull : ImpressoAtestadoDto
    {
        public override DateTime DataInclusao => DateTime.MinValue;
        /// <summary>
        /// A false value here means the placeholder never counts as an AtestadoTransito.
        /// </summary>
        public override bool AtestadoTransito => false;
        public override string VeterinarioReferencia => string.Empty;
        public override string LaboratorioAntirabica => string.Empty;
        public override string NomeComercialAntirabica => string.Empty;
        public override string LoteAntirabica => string.Empty;
        /// <summary>
        /// Dates use DateTime.MinValue as their empty value, the same sentinel the other null DTOs
        /// in this namespace return.
        /// </summary>
        public override DateTime DataAplicacaoAntirabica => DateTime.MinValue;
        public override DateTime DataValidadeAntirabica => DateTime.MinValue;
        /// <summary>
        /// The internal and external antiparasitic groups mirror each other: three blank strings
        /// and one MinValue date each.
        /// </summary>
        public override string LaboratorioInternoAntiparasitario => string.Empty;
        public override string NomeComercialInternoAntiparasitario => string.Empty;
        public override string PrincipioAtivoInternoAntiparasitario => string.Empty;
        public override DateTime DataAplicacaoInternoAntiparasitario => DateTime.MinValue;
        public override string LaboratorioExternoAntiparasitario => string.Empty;
        public override string NomeComercialExternoAntiparasitario => string.Empty;
        public override string PrincipioAtivoExternoAntiparasitario => string.Empty;
        public override DateTime DataAplicacaoExternoAntiparasitario => DateTime.MinValue;
        public override string InformacoesAdicionais => string.Empty;
        public override string AtestoAnimalVacinado => string.Empty;
        public override string Revacinar => string.Empty;
        /// <summary>
        /// The generic title and content are blank too, so printing this object produces no text.
        /// </summary>
        public override string ConteudoImpressoGenerico => string.Empty;
        public override string TituloImpressoGenerico => string.Empty;
    }
}
