/*
 * Turns the fuel tanks of an incoming fiscal document item into Cnm records for the Fortes Fiscal
 * file. One shared builder instance holds the item, so callers go GetInstance, then ComItem, then
 * Build, and each ComItem call replaces the item for every holder of that instance.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class ItemEntradaCombustiveisBuilder
    {
        /// <summary>
        /// Created on the first GetInstance call and returned by every later call.
        /// </summary>
        private static ItemEntradaCombustiveisBuilder _self;
        private IItemDocumentoFiscalEntradaCombustivel _item;

        #region Construtor

        private ItemEntradaCombustiveisBuilder()
        {
        }

        public virtual IItemDocumentoFiscalEntradaCombustivel Item { get { return _item; } protected set { _item = value; } }

        public static ItemEntradaCombustiveisBuilder GetInstance()
        {
            return _self ?? (_self = new ItemEntradaCombustiveisBuilder());
        }
        #endregion Construtor

        #region Metodos

        public virtual ItemEntradaCombustiveisBuilder ComItem(IItemDocumentoFiscalEntradaCombustivel item)
        {
            // Overwrites any item set earlier; returning this lets Build be chained.
            Item = item;

            return this;
        }

        public virtual IEnumerable<Cnm> Build()
        {
            // Yields one Cnm per tank, in the tanks' order, with the tank number written as text;
            // throws if ComItem was never called.
            return Item.TanquesCombustivel.Select(t => Cnm.Criar().ComQuantidade(t.Quantidade).ComCodigoTanque(t.Numero.ToString())).ToListEmptyWhenNull();
        }
        #endregion Metodos
    }
}
