/*
 * Builds a CFe object from the values gathered by the inherited fluent setters plus a product
 * list, choosing between production and test identification values by IsAmbienteTeste. Callers
 * configure the factory through chained Setar and Adicionar calls, set the items with
 * AdicionarProdutos, and call Criar last. CFeProjections.Morfar is one such caller.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.G01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.H01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.WA01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Z01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public class CFeFactory : CFeBaseFactory<CFeFactory>, ICFeFactory<CFe>
    {
        /// <summary>
        /// Stored as given and enumerated only inside Criar, so a lazy sequence is evaluated there,
        /// once per Criar call.
        /// </summary>
        private IEnumerable<Det> _dets;

        public CFe Criar()
        {
            var cfe = new CFe(VersaoLayoutXml, IsMfe);

            // In test mode the software house CNPJ from the test data goes into Ide. In production
            // Ide.CNPJ keeps whatever the CFe constructor gave it.
            if(IsAmbienteTeste)
                cfe.InfCFe.Ide.CNPJ = CnpjSoftwareHouseTeste;

            cfe.InfCFe.Ide.signAC = !IsAmbienteTeste ? AssinaturaAplicativoComercial : AssinaturaAplicativoComercialTeste;
            cfe.InfCFe.Ide.NumeroCaixa = NumeroCaixa;

            cfe.InfCFe.Emit.CNPJ = !IsAmbienteTeste ? CnpjEmitente : CnpjEmitenteTeste;
            cfe.InfCFe.Emit.IE = !IsAmbienteTeste ? IeEmitente : IeEmitenteTeste;
            cfe.InfCFe.Emit.IM = ImEmitente;
            cfe.InfCFe.Emit.indRatISSQN = "N";

            cfe.InfCFe.Dest.SetarDocumento(DocumentoCliente);
            cfe.InfCFe.Dest.SetarNome(NomeCliente);

            // Entrega is created only when a street is present. The other delivery fields are then
            // copied as given, even if null.
            if (HelperObject.IsNotNull(LogradouroEntrega))
            {
                cfe.InfCFe.Entrega = new Entrega
                {
                    xLgr = LogradouroEntrega,
                    nro = NumeroEntrega,
                    xBairro = BairroEntrega,
                    xCpl = ComplementoEntrega,
                    xMun = MunicipioEntrega,
                    UF = UfEntrega
                };
            }

            if (!string.IsNullOrWhiteSpace(InformacaoAdicional.infCpl))
            {
                cfe.InfCFe.InfAdic = new InfAdic
                {
                    infCpl = InformacaoAdicional.infCpl
                };
            }

            // _dets must have been set by AdicionarProdutos before this call, because ToArray on a
            // null sequence throws ArgumentNullException.
            cfe.InfCFe.AdicionarDet(_dets.ToArray());
            cfe.InfCFe.Total.SetarAcrescimo(AcrescimoSubtotal);
            cfe.InfCFe.Total.SetarDesconto(DescontoSubtotal);

            cfe.InfCFe.Pgto.MP.AddRange(Pgtos);

            return cfe;
        }


        public CFeFactory AdicionarProdutos(IEnumerable<Det> dets)
        {
            _dets = dets;
            return this;

        }
    }
}
