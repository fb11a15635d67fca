/*
 * Turns one fuel-entry item into a list of Registro65 records, one per fuel tank, each holding the
 * tank number and the stored volume. Callers start from Criar, set the item with
 * ComItemEntradaCombustivel, and call CriaRegistros65 on the builder it returns.
 */
using System.Linq;

using System.Collections.Generic;

using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

using MelriRa.Infrastructure.Crosscutting.Helper;

using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro65Builder
    {
        public virtual IItemDocumentoFiscalEntradaCombustivel ItemEntradaCombustivel { get; protected set;}
        
        /// <summary>
        /// Returns a new builder carrying the same fuel-entry item.
        /// </summary>
        protected virtual Registro65Builder Build()
        {
            return new Registro65Builder(ItemEntradaCombustivel);
        }

        Registro65Builder()
        { }
        
        Registro65Builder(IItemDocumentoFiscalEntradaCombustivel itementradacombustivel)
        {
 
            ItemEntradaCombustivel = itementradacombustivel;
        }

        public static Registro65Builder Criar()
        {
            return new Registro65Builder();
        }

        /// <summary>
        /// The item is stored on this builder and then copied into the new one that is returned.
        /// </summary>
        public virtual Registro65Builder ComItemEntradaCombustivel(IItemDocumentoFiscalEntradaCombustivel itementradacombustivel)
        {
            ItemEntradaCombustivel = itementradacombustivel;

            return Build();
        }

        public virtual IEnumerable<Registro65> CriaRegistros65()
        {
            // A builder with no item produces an empty sequence, so callers can iterate the result
            // without checking for null.
            if (HelperObject.IsNull(ItemEntradaCombustivel))
                return Enumerable.Empty<Registro65>();

            // ToList builds the records once, in tank order. For example, an item with three tanks
            // yields three records.
            return ItemEntradaCombustivel.TanquesCombustivel.Select(tanqueCombustivel => Registro65.Criar()
                                                                                                    .ComNumeroTanque(tanqueCombustivel.Numero)
                                                                                                    .ComVolumeArmazenado(tanqueCombustivel.Quantidade)).ToList();
        }   
    }
}
