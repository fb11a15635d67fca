/*
 * Report row for one fuel dispensing that keeps the raw StatusDoAbastecimento and derives two
 * read-only members from it: the status text and the amount actually paid. Both are recomputed on
 * every read, so changing Status, Total or Desconto updates them at once.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using NullGuard;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    [DataContract]
    public class AbastecimentoRelatorioDto
    {
        [DataMember]
        public int NumeroDoBicoNoSoftware { get; set; }

        [DataMember]
        public decimal Litros { get; set; }

        [DataMember]
        public decimal EncerranteInicial { get; set; }

        [DataMember]
        public decimal EncerranteFinal { get; set; }

        [DataMember]
        public decimal Preco { get; set; }

        [DataMember]
        public decimal Total { get; set; }

        [DataMember]
        public string Combustivel { get; set; } = string.Empty;

        [DataMember]
        public StatusDoAbastecimento Status { get; set; }

        [DataMember]
        public DateTime DataHora { get; set; } = DateTime.MinValue;

        [DataMember]
        public string Usuario { get; set; } = string.Empty;

        [DataMember]
        public string Frentista { get; set; } = string.Empty;

        [DataMember]
        public decimal Desconto { get; set; }

        /// <summary>
        /// The text comes from HelperEnum.RetornarDescricao applied to Status. With no setter, it
        /// cannot drift from Status.
        /// </summary>
        [DataMember]
        public string SituacaoAbastecimento => 
            HelperEnum.RetornarDescricao(Status);

        /// <summary>
        /// Zero for AguardandoInicioAbastecimento, AbastecimentoCancelado and
        /// AbastecimentoNaoRealizado, otherwise Total minus Desconto. For example, Total 100 and
        /// Desconto 5 give 95, while the same figures with AbastecimentoCancelado give 0.
        /// </summary>
        [DataMember]
        public decimal ValorPago =>
            (Status == StatusDoAbastecimento.AguardandoInicioAbastecimento ||
            Status == StatusDoAbastecimento.AbastecimentoCancelado ||
            Status == StatusDoAbastecimento.AbastecimentoNaoRealizado) ?
            decimal.Zero : Total - Desconto;
    }
}
