/*
 * Assembles a complete NFe object from separate facades. The constructor asks each part's facade
 * for its piece through Obter and places it inside InfNFe, and Obter later returns the whole NFe.
 * The class is abstract, so a subclass supplies the constructor arguments and may change the
 * protected Nfe property after the base constructor has run.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.A01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.C01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.E01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.F01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.G01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.G50;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.H01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.X01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YA01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YB01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Z01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZD01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZF01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public abstract class DocumentoFiscalBaseFacade: IDocumentoFiscalBaseFacade
    {
        /// <summary>
        /// ideFacade, emitFacade, destBaseFacade, detFacade, totalFacade, infAdicFacade and
        /// infRespTecFacade are called directly and must not be null. Every other facade is read
        /// with `?.`, so a null argument leaves its property null. retiradaFacade,
        /// infIntermedFacede and adropecuarioFacade default to null, so callers may leave them out.
        /// </summary>
        protected DocumentoFiscalBaseFacade(IIdeBaseFacade ideFacade, IEmitBaseFacade emitFacade,
            IDestBaseFacade destBaseFacade, IEntregaFacade entregaFacade, IAutXmlFacade autXmlBaseFacade, 
            IDetFacade detFacade, ITotalFacade totalFacade, ITranspFacade transpFacade, IInfAdicFacade infAdicFacade, 
            IPagFacade pagFacade, string chaveAcesso, IInfRespTecFacade infRespTecFacade, IRetiradaFacade retiradaFacade = null, IInfIntermedFacade infIntermedFacede = null, IAgropecuarioFacade adropecuarioFacade = null)
        {
            // Pag is always a one-element list. When pagFacade is null, that single element is
            // null; the list is never empty. chaveAcesso is stored as InfNFe.Id exactly as passed.
            Nfe = new NFe
            {
                InfNFe = new InfNFe
                {
                    Ide = ideFacade.Obter<Ide>(),
                    Emit = emitFacade.Obter<Emit>(),
                    Dest = destBaseFacade.Obter<Dest>(),
                    Entrega = entregaFacade?.Obter<Entrega>(),
                    autXML = autXmlBaseFacade?.Obter<List<AutXml>>(),
                    Det = detFacade.Obter<List<Det>>(),
                    Total = totalFacade.Obter<Total>(),
                    InfAdic = infAdicFacade.Obter<InfAdic>(),
                    Transp = transpFacade?.Obter<Transp>(),
                    Pag = new List<Pag>
                    {
                        pagFacade?.Obter<Pag>(),
                    },
                    InfIntermed = infIntermedFacede?.Obter<InfIntermed>(),
                    Id = chaveAcesso,
                    InfRespTec = infRespTecFacade.Obter<InfRespTec>(),
                    Retirada = retiradaFacade?.Obter<Retirada>(),
                    Agropecuario = adropecuarioFacade?.Obter<Agropecuario>(),
                }
            };
        }

        /// <summary>
        /// Hands back the NFe built here, not a copy. `as` gives null when TNFe is neither NFe nor
        /// a reference-compatible type.
        /// </summary>
        public TNFe Obter<TNFe>() where TNFe : class
        {
            return Nfe as TNFe;
        }

        /// <summary>
        /// The protected setter lets subclasses replace the document, and Obter returns whatever it
        /// holds at the moment of the call.
        /// </summary>
        protected NFe Nfe { get; set; }
    }
}
