/*
 * Groups monthly rows of receivable and payable totals. The outer object owns a list of
 * RecebimentosPagamentosAnualMesDto, each holding a month label and eight decimal totals that
 * default to zero.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa
{
    public class RecebimentosPagamentosAnualDto
    {
        private List<RecebimentosPagamentosAnualMesDto> valoresMensais;

        /// <summary>
        /// Starts the list empty so callers can Add at once; assigning null later through the
        /// setter is not prevented.
        /// </summary>
        public RecebimentosPagamentosAnualDto()
        {
            ValoresMensais = new List<RecebimentosPagamentosAnualMesDto>();
        }

        public List<RecebimentosPagamentosAnualMesDto> ValoresMensais
        {
            get => valoresMensais;
            set => valoresMensais = value;
        }
    }

    public class RecebimentosPagamentosAnualMesDto
    {
        /// <summary>
        /// Mes is free text; nothing ties the list's order or count to calendar months.
        /// </summary>
        private string mes = string.Empty;

        public string Mes
        {
            get => mes;
            set => mes = value;
        }

        public decimal ValorTotalReceber { get; set; }

        public decimal ValorTotalReceberPendentes { get; set; }

        public decimal ValorTotalPagar { get; set; }

        public decimal ValorTotalPagarPendentes { get; set; }

        public decimal ValorEmAbertoAcumuladoReceber { get; set; }

        public decimal ValorEmAbertoAcumuladoReceberCorrigido { get; set; }

        public decimal ValorEmAbertoAcumuladoPagar { get; set; }

        public decimal ValorEmAbertoAcumuladoPagarCorrigido { get; set; }
    }
}
