/*
 * Holds an inventory date and a ValorEscriturarInventario choice as plain settable properties,
 * with no checks.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal
{
    public class ParametrosInventario
    {
        public virtual System.DateTime Data { get; set; }
        public virtual ValorEscriturarInventario ValorEscriturarInventario { get; set; }
    }
}
