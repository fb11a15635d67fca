/*
 * Describes one tank's opening and closing volumes along with its received-volume entries, and
 * builds a display text from its number and description. The strings and the received-volume
 * sequence refuse null and start empty.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.Dto;

    public class TanqueLmcDto : BaseDto
    {
        public string TanqueReferencia
        {
            get => tanqueReferencia;
            set => tanqueReferencia = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string Descricao
        {
            get => descricao;
            set => descricao = value ?? throw new ArgumentNullException(nameof(value));
        }

        public int Numero { get; set; }

        public decimal VolumeInicial { get; set; }

        public decimal VolumeFinal { get; set; }

        public IEnumerable<VolumeRecebidoDto> VolumesRecebidos
        {
            get => volumesRecebidos;
            set => volumesRecebidos = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Rebuilt on every read: Numero 3 with Descricao "A" gives "3 - A", and a fresh instance
        /// gives "0 - ".
        /// </summary>
        public override string ToText => $@"{Numero} - {Descricao}";

        private string tanqueReferencia = string.Empty;

        private string descricao = string.Empty;

        private IEnumerable<VolumeRecebidoDto> volumesRecebidos = Enumerable.Empty<VolumeRecebidoDto>();
    }
}
