/*
 * Grouped entry listed under a trial-balance row, with a code, description and amount.
 */
using NullGuard;
namespace MelriRa.Application.Main.Dto.Financeiros.Balancetes
{
    [NullGuard(ValidationFlags.All)]
    public class ItemAgrupamentoDto
    {
        private string _descricao = string.Empty;
        private string _codigoUnico = string.Empty;
        public string Descricao
        {
            get => _descricao;
            set => _descricao = value;
        }
        public string CodigoUnico
        {
            get => _codigoUnico;
            set => _codigoUnico = value;
        }
        public decimal Valor { get; set; }
        /// <summary>
        /// Unlike BalanceteAnualItemDto, this keeps the casing of Descricao, so "1.01" with "Caixa"
        /// gives "1.01-Caixa".
        /// </summary>
        public string CodigoUnicoDescricaoToText => $"{CodigoUnico}-{Descricao}";
    }
}
