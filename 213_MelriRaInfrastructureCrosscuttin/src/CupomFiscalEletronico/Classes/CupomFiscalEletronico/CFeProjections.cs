/*
 * Converts between CFeDto and CFe XML in both directions. Morfar feeds every DTO field, plus test
 * identification values from ISatDadosTeste, into a CFeFactory chain. It converts child
 * collections with their own Morfar helpers, then builds the CFe and serializes it with ToXml.
 * ProjectedAsCFeDto deserializes XML into a CFe and flattens it into a CFeDto, using the Det and
 * payment projections for the item and payment lists and keeping the source XML alongside.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class CFeProjections
    {
        public static string Morfar(this CFeDto cFeDto, ISatDadosTeste sat, VersaoLayoutXml versaoLayoutXml, bool isMfe)
        {
            // Both the production values from the DTO and the test values from sat are set, and
            // CFeFactory.Criar picks one set through IsAmbienteTeste. The same versaoLayoutXml
            // goes to the factory and to each item, so the header and the items share one layout
            // version.
            return FluentFactory<CFeFactory>.Init()
                .SetarVersaoLayoutXml(versaoLayoutXml)
                .SetarIsMfe(isMfe)
                .SetarCnpjSoftwareHouseTeste(sat.CnpjFabricante)
                .SetarCnpjEmitenteTeste(sat.CnpjEmitente)
                .SetarIeEmitenteTeste(sat.IeEmitente)
                .SetarAssinaturaAplicativoComercialTeste(sat.SignAc)
                .SetarNumeroCaixa(cFeDto.NumeroCaixa)
                .SetarAssinaturaAplicativoComercial(cFeDto.AssinaturaAplicativoComercial)
                .SetarCnpjEmitente(cFeDto.CnpjEmitente)
                .SetarIeEmitente(cFeDto.IeEmitente)
                .SetarImEmitente(cFeDto.ImEmitente)
                .SetarDocumentoCliente(cFeDto.DocumentoCliente)
                .SetarNomeCliente(cFeDto.NomeCliente)
                .SetarInformacaoAdicional(cFeDto.InformacaoAdicional.Morfar())
                .AdicionarObsFisco(cFeDto.ObservacoesFisco.MorfarCollection())
                .SetarAcrescimoSubtotal(cFeDto.AcrescimoSubtotal)
                .SetarDescontoSubtotal(cFeDto.DescontoSubtotal)
                .AdicionarProdutos(cFeDto.Produtos.MorfarCollection(versaoLayoutXml))
                .AdicionarPagamentos(cFeDto.Pagamentos.MorfarCollection())
                .SetarLogradouroEntrega(cFeDto.LogradouroEntrega)
                .SetarNumeroEntrega(cFeDto.NumeroEntrega)
                .SetarBairroEntrega(cFeDto.BairroEntrega)
                .SetarComplementoEntrega(cFeDto.ComplementoEntrega)
                .SetarMunicipioEntrega(cFeDto.MunicipioEntrega)
                .SetarUfEntrega(cFeDto.UfEntrega)
                .Criar()
                .ToXml();
        }

        public static CFeDto ProjectedAsCFeDto(this string cfeXml)
        {
            // XmlTexto is set to the input string itself, so the DTO carries the XML exactly as
            // received.
            var cfeDto = HelperXml.StringXmlToObject<CFe>(cfeXml).Projected006AsDto();
            cfeDto.XmlTexto = cfeXml;
            return cfeDto;
        }

        private static CFeDto Projected006AsDto(this CFe cFe)
        {
            var cfeDto = new CFeDto
            {
                ChaveAcesso = cFe.InfCFe.Id,
                NumeroCaixa = cFe.InfCFe.Ide.NumeroCaixa,
                NumeroSerie = cFe.InfCFe.Ide.nserieSAT,
                NumeroExtrato = cFe.InfCFe.Ide.nCFe,
                DataEmissao = cFe.InfCFe.Ide.dEmi,
                HoraEmissao = cFe.InfCFe.Ide.hEmi,
                AssinaturaQrCode = cFe.InfCFe.Ide.assinaturaQRCODE,
                CnpjEmitente = cFe.InfCFe.Emit.CNPJ,
                IeEmitente = cFe.InfCFe.Emit.IE,
                ImEmitente = cFe.InfCFe.Emit.IM,
                FantasiaEmitente = cFe.InfCFe.Emit.xFant,
                NomeEmitente = cFe.InfCFe.Emit.xNome,
                LogradouroEmitente = cFe.InfCFe.Emit.EnderEmit.xLgr,
                NumeroEmitente = cFe.InfCFe.Emit.EnderEmit.nro,
                ComplementoEmitente = cFe.InfCFe.Emit.EnderEmit.xCpl,
                BairroEmitente = cFe.InfCFe.Emit.EnderEmit.xBairro,
                MunicipioEmitente = cFe.InfCFe.Emit.EnderEmit.xMun,
                CepEmitente = cFe.InfCFe.Emit.EnderEmit.stringCep,
                DocumentoCliente = cFe.InfCFe.Dest.Documento,
                NomeCliente = cFe.InfCFe.Dest.xNome
            };

            // Entrega is optional. When the XML has no delivery group, all six delivery fields
            // stay null.
            cfeDto.LogradouroEntrega = cFe.InfCFe.Entrega?.xLgr;
            cfeDto.NumeroEntrega = cFe.InfCFe.Entrega?.nro;
            cfeDto.ComplementoEntrega = cFe.InfCFe.Entrega?.xCpl;
            cfeDto.BairroEntrega = cFe.InfCFe.Entrega?.xBairro;
            cfeDto.MunicipioEntrega = cFe.InfCFe.Entrega?.xMun;
            cfeDto.UfEntrega = cFe.InfCFe.Entrega?.UF;

            // The item and payment projections are lazy Select sequences, and they run here as
            // their items are added.
            cfeDto.Produtos.AddRange(cFe.InfCFe.Det.ProjectedAsCollectionDto());
            cfeDto.Pagamentos.AddRange(cFe.InfCFe.Pgto.MP.ProjectedAsCollectionDto());
            cfeDto.TotalBruto = cFe.InfCFe.Total.ICMSTot.vProd;
            // A missing DescAcrEntr group yields 0 for both the subtotal surcharge and the
            // subtotal discount.
            cfeDto.AcrescimoSubtotal = cFe.InfCFe.Total.DescAcrEntr?.vAcresSubtot ?? 0m;
            cfeDto.DescontoSubtotal = cFe.InfCFe.Total.DescAcrEntr?.vDescSubtot ?? 0m;
            cfeDto.Total = cFe.InfCFe.Total.vCFe;
            // ValorRecebido is the sum of all payment amounts, so payments of 30.00 and 25.00 give
            // 55.00. The change is read separately from vTroco, and Total comes from vCFe, not
            // from these values.
            cfeDto.ValorRecebido = cFe.InfCFe.Pgto.MP.Sum(x => x.vMP);
            cfeDto.Troco = cFe.InfCFe.Pgto.vTroco;
            cfeDto.InformacaoAdicional = cFe.InfCFe.InfAdic.ProjectedAsDto();
            // Only fiscal observations whose obsFiscoPadrao is false are copied to the DTO.
            cfeDto.ObservacoesFisco.AddRange(cFe.InfCFe.ObsFisco.Where(x => x.obsFiscoPadrao == false).ProjectedAsCollection());

            return cfeDto;

        }
    }
}
