/*
 * Assembles an Agropecuario group once, in the constructor, from the Defensivo and GuiaTransito
 * objects taken from two injected facades, and returns it through Obter. A null facade leaves its
 * sub-group null because of the ?. operator.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZF01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class AgropecuarioFacade : IAgropecuarioFacade
    {

        private readonly Agropecuario _agropecuario;

        /// <summary>
        /// Construtor da AgropecuarioFacade
        /// </summary>
        public AgropecuarioFacade(IDefensivoFacade defensivo, IGuiaTransitoFacade guiaTransito)
        {

            _agropecuario = new Agropecuario
            {

                defensivo = defensivo?.Obter<Defensivo>(),

                guiaTransito = guiaTransito?.Obter<GuiaTransito>()

            };

        }

        /// <summary>
        /// Método para resgatar o grupo da Nota Fiscal Eletrônica criado.
        /// </summary>
        public TAgr Obter<TAgr>() where TAgr : class
        {

            // Null when IsNull holds for both sub-groups; otherwise the as cast still yields null
            // if TAgr is not compatible with Agropecuario.
            return _agropecuario.defensivo.IsNull() && _agropecuario.guiaTransito.IsNull() ? null : _agropecuario  as TAgr;
        }

    }
}
