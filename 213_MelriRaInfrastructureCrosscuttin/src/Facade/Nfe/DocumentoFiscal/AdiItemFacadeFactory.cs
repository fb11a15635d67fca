/*
 * Fluent builder that gathers the five adi values through Setar calls, each returning this so the
 * calls chain, and builds an AdiItemFacade on Criar. Setters may run in any order, and the last
 * call for a field wins. A field that is never set reaches the item as 0 or null.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class AdiItemFacadeFactory
    {
        private int _numero;
        private int _sequencial;
        private string _codigoFabricante;
        private decimal _desconto;
        private string _numeroDrawback;

        public AdiItemFacadeFactory SetarNumero(int numero)
        {
            _numero = numero;
            return this;
        }

        public AdiItemFacadeFactory SetarSequencial(int sequencial)
        {
            _sequencial = sequencial;
            return this;
        }

        public AdiItemFacadeFactory SetarCodigoFabricante(string codigoFabricante)
        {
            // The cleaning runs when the value is set, so a value passed straight to the
            // AdiItemFacade constructor never goes through HelperString.LimparEspacos.
            _codigoFabricante = HelperString.LimparEspacos(codigoFabricante);
            return this;
        }

        public AdiItemFacadeFactory SetarDesconto(decimal desconto)
        {
            _desconto = desconto;
            return this;
        }

        public AdiItemFacadeFactory SetarNumeroDrawback(string numeroDrawback)
        {
            _numeroDrawback = HelperString.LimparEspacos(numeroDrawback);
            return this;
        }

        public IAdiItemFacade Criar()
        {
            // Criar can be called more than once, and each call builds a new item from the current
            // field values.
            return new AdiItemFacade(_numero, _sequencial, _codigoFabricante, _desconto, _numeroDrawback);
        }
    }
}
