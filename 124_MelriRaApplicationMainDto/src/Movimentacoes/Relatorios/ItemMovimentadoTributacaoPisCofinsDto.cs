/*
 * Plain data row for a moved item's PIS/COFINS taxation, carrying company, product codes, CFOP,
 * quantity, total and CST codes with their text forms. Only MesEmissao is computed; every other
 * member is set by the caller.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class ItemMovimentadoTributacaoPisCofinsDto
    {
        public string Empresa { get; set; } = string.Empty;
        public string CnpjEmpresa { get; set; } = string.Empty;
        public string CodigoInterno { get; set; } = string.Empty;
        public string CodigoBarras { get; set; } = string.Empty;
        public DateTime DataHora { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Recomputed on each read from DataHora, formatted as full month name and four-digit year
        /// under the current culture, then passed to HelperString.PrimeiraLetraMaiuscula. The month
        /// name's language therefore follows the thread culture, and an unset DataHora still yields
        /// a label for DateTime.MinValue.
        /// </summary>
        public string MesEmissao => HelperString.PrimeiraLetraMaiuscula(DataHora.ToString("MMMM yyyy"));
        public string CodigoNcmNbs { get; set; } = string.Empty;
        public string CodigoEspecificadorSubstituicaoTributaria { get; set; } = string.Empty;
        public int Cfop { get; set; } = 0;
        public string Descricao { get; set; } = string.Empty;
        public decimal Quantidade { get; set; } = 0;
        public decimal Total { get; set; } = 0;
        /// <summary>
        /// CST codes are kept as strings, so leading zeros survive.
        /// </summary>
        public string CstPis { get; set; } = string.Empty;
        public string CstCofins { get; set; } = string.Empty;
        public string CstCsosn { get; set; } = string.Empty;
        /// <summary>
        /// The text forms are set separately and are not derived from the code fields here, so both
        /// must be filled together to stay consistent.
        /// </summary>
        public string CstPisToText { get; set; } = string.Empty;
        public string CstCofinsToText { get; set; } = string.Empty;
        public string CstCsosnToText { get; set; } = string.Empty;
    }
}
