/*
 * Holds one row of a product's movement history for a company, with dates, the counterpart's
 * identification and location, amounts, seller and technician commission percentages, and payment
 * and operation summaries as text. The movement type is held as an enum, and Tipo turns it into
 * display text through HelperEnum. Every other value is kept exactly as assigned. String fields
 * start empty and dates start at DateTime.MinValue, so an unfilled row reads as empty rather than
 * null.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class HistoricoMovimentacaoProdutoServicoEmpresaDto
    {
        /// <summary>
        /// This is computed on each read from HelperEnum.RetornarDescricao. If that call returns
        /// null, the property throws InvalidOperationException naming Tipo instead of returning
        /// null.
        /// </summary>
        public string Tipo => HelperEnum.RetornarDescricao(TipoMovimentacao) ?? throw new InvalidOperationException($"Return value of property '{nameof(Tipo)}' is null.");
        /// <summary>
        /// This defaults to Venda, so a row built without setting it reports as a sale.
        /// </summary>
        public TipoMovimentacao TipoMovimentacao { get; set; } = TipoMovimentacao.Venda;
        public long Numero { get; set; }
        /// <summary>
        /// Emissao, EntradaSaida and Efetivacao stay at DateTime.MinValue until assigned.
        /// </summary>
        public DateTime Emissao { get; set; } = DateTime.MinValue;
        public DateTime EntradaSaida { get; set; } = DateTime.MinValue;
        public DateTime Efetivacao { get; set; } = DateTime.MinValue;
        private string nomePessoa = string.Empty;
        public string NomePessoa
        {
            get { return nomePessoa; }
            set { nomePessoa = value; }
        }
        private string cpfCnpj = string.Empty;
        public string CpfCnpj
        {
            get { return cpfCnpj; }
            set { cpfCnpj = value; }
        }
        private string uf = string.Empty;
        public string Uf
        {
            get { return uf; }
            set { uf = value; }
        }
        private string municipio = string.Empty;
        public string Municipio
        {
            get { return municipio; }
            set { municipio = value; }
        }
        public decimal Quantidade { get; set; }
        public decimal Preco { get; set; }
        public decimal Total { get; set; }
        private string situacao = string.Empty;
        public string Situacao
        {
            get { return situacao; }
            set { situacao = value; }
        }
        #region Comissões
        private string nomeVendedor = string.Empty;
        public string NomeVendedor
        {
            get { return nomeVendedor; }
            set { nomeVendedor = value; }
        }
        /// <summary>
        /// The percentages are stored as given. Nothing here checks their range or computes a
        /// commission amount from Total.
        /// </summary>
        public decimal PercentualComissaoVendedor { get; set; }
        private string nomeTecnico = string.Empty;
        public string NomeTecnico
        {
            get { return nomeTecnico; }
            set { nomeTecnico = value; }
        }
        public decimal PercentualComissaoTecnico { get; set; }
        #endregion

        /// <summary>
        /// This is kept as free text rather than a boolean, and no set of values is enforced here.
        /// </summary>
        private string movimentouEstoque = string.Empty;
        public string MovimentouEstoque
        {
            get { return movimentouEstoque; }
            set { movimentouEstoque = value; }
        }
        private string resumoFormaPagamento = string.Empty;
        public string ResumoFormaPagamento
        {
            get { return resumoFormaPagamento; }
            set { resumoFormaPagamento = value; }
        }
        private string resumoEspeciePagamento = string.Empty;
        public string ResumoEspeciePagamento
        {
            get { return resumoEspeciePagamento; }
            set { resumoEspeciePagamento = value; }
        }
        private string descricaoNaturezaOperacao = string.Empty;
        public string DescricaoNaturezaOperacao
        {
            get { return descricaoNaturezaOperacao; }
            set { descricaoNaturezaOperacao = value; }
        }

    }
}
