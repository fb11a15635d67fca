/*
 * Gives a null-object form of EstoqueDto whose getters return fixed neutral values: zeros, empty
 * strings, false flags and DateTime.MinValue. Only getters are overridden. Assigning one of the
 * auto-properties declared in EstoqueDto still runs the base setter and stores the value, but
 * reading it back returns the fixed value.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class EstoqueDtoNull : EstoqueDto
    {
        public override bool PodeAdicionarEstoqueInicial => false;
        public override bool PermiteVendaFracionada => false;
        public override string Id { get { return string.Empty; } }
        public override decimal Quantidade { get { return decimal.Zero; } }
        public override decimal QuantidadeSaldo { get { return decimal.Zero; } }
        public override decimal QuantidadeReservada { get { return decimal.Zero; } }
        public override decimal QuantidadeReservadaProducao { get { return decimal.Zero; } }
        public override decimal QuantidadeEmProducao { get { return decimal.Zero; } }
        public override decimal QuantidadeMaxima { get { return decimal.Zero; } }
        public override decimal QuantidadeMinima { get { return decimal.Zero; } }
        public override decimal QuantidadeConsignada { get { return decimal.Zero; } }
        public override bool IsNormal { get { return false; } }
        public override System.DateTime DataInclusao { get { return System.DateTime.MinValue; } }
        public override string InformacoesEstoqueRelatorio { get { return string.Empty; } }
        public override string InformacoesEstoqueImpresso { get { return string.Empty; } }
        public override decimal QuantidadeDisponivelParaVenderComposicao { get { return decimal.Zero; } }
        public override decimal QuantidadeParaMontarComposicao { get { return decimal.Zero; } }
        /// <summary>
        /// A new empty list is built on each read, so items added to the returned list are gone on
        /// the next read.
        /// </summary>
        public override List<Dictionary<string, object>> InformacoesEstoqueRelatorioLista { get { return new List<Dictionary<string, object>>(); } }
        /// <summary>
        /// This is fixed at false, even though a zero minimum and a zero saldo would make the base
        /// comparison (0 &lt;= 0) return true.
        /// </summary>
        public override bool QuantidadeMinimaAtingidaEmRelacaoAQuantidadeSaldo { get { return false; } }
    }
}
