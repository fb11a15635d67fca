/*
 * Gathers tracking item facades over any number of AdicionarRastro calls and builds a RastroFacade
 * from them. RastroFacade copies the items into its own list, so later additions do not change a
 * facade that was already created.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class RastroFacadeFactory
    {
        private readonly List<IRastroItemFacade> _rastro = new List<IRastroItemFacade>();
        
        public RastroFacadeFactory AdicionarRastro(params IRastroItemFacade[] rastro)
        {
            _rastro.AddRange(rastro);
            return this;
        }

        public IRastroFacade Criar()
        {
            return new RastroFacade(_rastro);
        }
    }
}
