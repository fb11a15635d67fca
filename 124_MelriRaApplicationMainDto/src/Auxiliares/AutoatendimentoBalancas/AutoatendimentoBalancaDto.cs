/*
 * Wraps a sequence of self-service scale item DTOs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Auxiliares.AutoatendimentoBalancas
{
    public class AutoatendimentoBalancaDto
    {
        /// <summary>
        /// Starts as an empty enumerable, and the setter rejects null, so callers can enumerate
        /// without a null check.
        /// </summary>
        private IEnumerable<AutoatendimentoBalancaItemDto> itens = Enumerable.Empty<AutoatendimentoBalancaItemDto>();
        public IEnumerable<AutoatendimentoBalancaItemDto> Itens
        {
            get => itens;
            set => itens = value ?? throw new ArgumentNullException(nameof(value));
        }
    }
}
