/*
 * One account row of a single-period trial balance, holding its code, a separate ordering code,
 * description, amount and hierarchy flags. It also holds the grouped entries listed under it.
 */
using System.Collections.Generic;
using System.Linq;
using NullGuard;
namespace MelriRa.Application.Main.Dto.Financeiros.Balancetes
{
    [NullGuard(ValidationFlags.All)]
    public class BalanceteItemDto
    {
        private string _descricao = string.Empty;
        private string _codigoUnico = string.Empty;
        /// <summary>
        /// Independent of CodigoUnico, since nothing here derives one from the other, so producers
        /// must set both.
        /// </summary>
        private string _codigoUnicoOrdenacao = string.Empty;
        /// <summary>
        /// Starts empty, so a row with no grouped entries enumerates nothing instead of failing on
        /// null.
        /// </summary>
        private IEnumerable<ItemAgrupamentoDto> _itens = Enumerable.Empty<ItemAgrupamentoDto>();
        public bool Ativo { get; set; }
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
        public string CodigoUnicoOrdenacao
        {
            get => _codigoUnicoOrdenacao;
            set => _codigoUnicoOrdenacao = value;
        }
        public decimal Valor { get; set; }
        public bool IsPrincipal { get; set; }
        public bool IsUltimoNivel { get; set; }
        public IEnumerable<ItemAgrupamentoDto> Itens
        {
            get => _itens;
            set => _itens = value;
        }
    }
}
