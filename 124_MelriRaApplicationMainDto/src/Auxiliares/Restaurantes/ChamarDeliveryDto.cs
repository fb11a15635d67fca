/*
 * Pairs a DataHoraEntregaRetirada timestamp with a list of ItemMesaContaDto entries.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
    using System;
    using System.Collections.Generic;
    using NullGuard;

    public class ChamarDeliveryDto
    {
        /// <summary>
        /// Unlike the other DTOs here, itens has no initializer, so Itens reads null until
        /// assigned.
        /// </summary>
        [AllowNull] private List<ItemMesaContaDto> itens;
        public DateTime DataHoraEntregaRetirada { get;  set; }

        public List<ItemMesaContaDto> Itens
        {
            get => itens;
            set => itens = value;
        }
    }
}
