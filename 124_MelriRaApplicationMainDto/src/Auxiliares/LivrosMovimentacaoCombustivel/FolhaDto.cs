/*
 * Carries one sheet of figures for a single fuel reference and date, grouping tank and nozzle
 * entries with decimal stock and volume totals. Every total is set by the caller, and nothing here
 * computes one from another, so keeping them consistent falls to whoever fills the object. String
 * and collection properties reject null and start empty, so readers can enumerate or concatenate
 * without null checks.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class FolhaDto : EntityBaseDto
    {
        public string CombustivelReferencia
        {
            get => combustivelReferencia;
            set => combustivelReferencia = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string DescricaoCombustivel
        {
            get => descricaoCombustivel;
            set => descricaoCombustivel = value ?? throw new ArgumentNullException(nameof(value));
        }

        public IEnumerable<TanqueLmcDto> Tanques
        {
            get => tanques;
            // Null is refused here; to clear the tanks, assign an empty sequence instead.
            set => tanques = value ?? throw new ArgumentNullException(nameof(value));
        }

        public IEnumerable<BicoLmcDto> Bicos
        {
            get => bicos;
            set => bicos = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Stays at DateTime.MinValue until assigned, so an unset date compares earlier than any
        /// real one.
        /// </summary>
        public DateTime Data { get; set; } = DateTime.MinValue;

        public decimal EstoqueAbertura { get; set; }

        public decimal VolumeRecebido { get; set; }

        public decimal VolumeDisponivel { get; set; }

        public decimal VolumeSaida { get; set; }

        public decimal ValorSaida { get; set; }

        public decimal ValorAcumuladoSaidaMes { get; set; }

        public decimal EstoqueEscritural { get; set; }

        public decimal EstoqueFechamento { get; set; }

        public decimal PerdasGanhos { get; set; }

        public string Observacao
        {
            get => observacao;
            set => observacao = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string combustivelReferencia = string.Empty;

        private string descricaoCombustivel = string.Empty;

        /// <summary>
        /// The default is an empty read-only sequence, so entries are added by assigning a new
        /// sequence rather than by mutating this one.
        /// </summary>
        private IEnumerable<TanqueLmcDto> tanques = Enumerable.Empty<TanqueLmcDto>();

        private IEnumerable<BicoLmcDto> bicos = Enumerable.Empty<BicoLmcDto>();

        private string observacao = string.Empty;

        public int Numero { get; set; }

        public decimal CapacidadeNominal { get; set; }

        public bool Desativada { get; set; }
    }
}
