/*
 * Holds one row of a product's stock movement history with its identifying number, issue date,
 * person, amounts and status as text. String fields start empty and Emissao starts at
 * DateTime.MinValue. Total is stored as given rather than computed from Quantidade and Preco.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class HistoricoEstoqueMovimentacaoDto
    {
        private string tipoMovimentacao = string.Empty;
        public string TipoMovimentacao
        {
            get { return tipoMovimentacao; }
            set { tipoMovimentacao = value; }
        }

        /// <summary>
        /// This reads TipoMovimentacao. It throws InvalidOperationException only if that property
        /// was set to null, because the field starts as an empty string.
        /// </summary>
        public string Tipo => TipoMovimentacao ?? throw new InvalidOperationException($"Return value of property '{nameof(Tipo)}' is null.");
        public long Numero { get; set; }
        public DateTime Emissao { get; set; } = DateTime.MinValue;
        private string nomePessoa = string.Empty;
        public string NomePessoa
        {
            get { return nomePessoa; }
            set { nomePessoa = value; }
        }

        public decimal Quantidade { get; set; }
        public decimal Preco { get; set; }
        public decimal Total { get; set; }

        private string tipoMovimentoEstoque = string.Empty;
        public string TipoMovimentoEstoque
        {
            get { return tipoMovimentoEstoque; }
            set { tipoMovimentoEstoque = value; }
        }
        private string situacao = string.Empty;
        public string Situacao
        {
            get { return situacao; }
            set { situacao = value; }
        }
    }
}
