/*
 * Holds the figures for one sales-support summary: the line items, the issuing party, the stored
 * totals and several values derived from them on each read. Only TotalSeguroFrete, TotalCustoFixo,
 * the two cost sums and LucroLiquidoCor are computed; every other total is whatever the caller
 * assigns.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

    public class ApoioEstrategicoVendaDto : EntityBaseDto
    {        
        /// <summary>
        /// Starts as an empty list, so TotalCustoFixo sums to zero before any items are set.
        /// Assigning null would make that sum throw when it is read.
        /// </summary>
        private IEnumerable<ItemApoioEstrategicoVendaDto> itens = new List<ItemApoioEstrategicoVendaDto>();
        private PessoaDto empresa = new PessoaDtoNull();
        private string movimentacaoReferencia = string.Empty;

        public DateTime DataEmissao { get; set; } = DateTime.MinValue;
        private string tipo = string.Empty;
        public IEnumerable<ItemApoioEstrategicoVendaDto> Itens
        {
            get => itens;
            set => itens = value;
        }

        public PessoaDto Empresa
        {
            get => empresa;
            set => empresa = value;
        }

        public string MovimentacaoReferencia
        {
            get => movimentacaoReferencia;
            set => movimentacaoReferencia = value;
        }

        public long NumeroMovimentacao { get; set; }

        public string Tipo
        {
            get => tipo;
            set => tipo = value;
        }

        public decimal TotalLiquido { get; set; }

        public decimal TotalBruto { get; set; }

        public decimal TotalPrecoCustoSelecionado { get; set; }

        public decimal TotalPrecoCusto { get; set; }

        public decimal TotalPrecoCustoUltimaCompra { get; set; }

        public decimal TotalPrecoCustoMedio { get; set; }

        public decimal TotalComissao { get; set; }

        public decimal TotalFrete { get; set; }

        public decimal TotalImposto { get; set; }

        /// <summary>
        /// TotalFrete and TotalSeguro are counted here and again inside TotalCustosTotais.
        /// </summary>
        public decimal TotalSeguroFrete => TotalSeguro + TotalFrete;
        
        public decimal PontoEquilibrio { get; set; }

        public decimal TotalSeguro { get; set; }

        public decimal TotalOutrasDespesas { get; set; }

        public decimal TotalDescontos { get; set; }

        /// <summary>
        /// Enumerates Itens again on each read, so a lazy sequence is evaluated again every time.
        /// </summary>
        public decimal TotalCustoFixo => Itens.Sum(x => x.ValorCustoFixo);

        public decimal LucroLiquido { get; set; }

        /// <summary>
        /// With selected cost 100, commission 5, freight 10, tax 8, insurance 2, other expenses 1
        /// and fixed cost 4, the sum is 130.
        /// </summary>
        public decimal TotalCustosTotais => TotalPrecoCustoSelecionado + TotalComissao + TotalFrete + TotalImposto + TotalSeguro + TotalOutrasDespesas + TotalCustoFixo;

        /// <summary>
        /// Same sum as TotalCustosTotais minus TotalImposto, so the example above gives 122.
        /// </summary>
        public decimal TotalCustosTotaisSemImposto => TotalPrecoCustoSelecionado + TotalComissao + TotalFrete + TotalSeguro + TotalOutrasDespesas + TotalCustoFixo;

        /// <summary>
        /// Zero profit counts as non-negative and gets the first colour string.
        /// </summary>
        public string LucroLiquidoCor => LucroLiquido >= 0 ? "#008000" : "#DD170A";
    }
}
