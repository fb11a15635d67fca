/*
 * Describes a dated set of inventory items. Criar is the only way to construct one, and each Com
 * method overwrites one property and returns the same instance.
 */
using MelriRa.Infrastructure.Crosscutting.Inventario.Services;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario
{
    public class Inventario
    {
        public virtual DateTime Data { get; private set; }
        public virtual IEnumerable<InventarioItem> Itens { get; private set; }

        private Inventario()
        {

        }

        public static Inventario Criar()
        {
            return new Inventario();
        }

        public virtual Inventario ComData(DateTime data)
        {
            this.Data = data;
            return this;
        }

        public virtual Inventario ComItens(IEnumerable<InventarioItem> itens)
        {
            // Keeps the given sequence object itself, so later changes to that collection show
            // through Itens.
            this.Itens = itens;
            return this;
        }

        public virtual Inventario ComItens(InventarioItemBuilder builder)
        {
            // Build runs once, at this call. A second ComItens replaces Itens rather than adding
            // to it.
            this.Itens = builder.Build();
            return this;
        }
    }
}
