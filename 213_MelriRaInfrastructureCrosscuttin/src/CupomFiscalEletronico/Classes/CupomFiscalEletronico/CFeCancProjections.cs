/*
 * Converts cancellations both ways. Morfar feeds a DTO and the test declarations through the
 * fluent CFeCancFactory and returns the generated XML. ProjectedAsCFeCancDto parses cancellation
 * XML into a CFeCanc, maps it field by field into a CFeCancDto and keeps the input text.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico

{
    public static class CFeCancProjections
    {
        /// <summary>
        /// Both the test and the production signature are handed over, and Criar picks one by
        /// IsAmbienteTeste. The setters only store values, so their order here does not matter, but
        /// Criar must come last.
        /// </summary>
        public static string Morfar(this CFeCancDto cFeCancDto, ISatDadosTeste satDeclaracoes, VersaoLayoutXml versaoLayoutXml, bool isMfe)
        {
            return FluentFactory<CFeCancFactory>
                .Init()
                .SetarVersaoLayoutXml(versaoLayoutXml)
                .SetarIsMfe(isMfe)
                .SetarCnpjSoftwareHouseTeste(satDeclaracoes.CnpjFabricante)
                .SetarAssinaturaAplicativoComercialTeste(satDeclaracoes.SignAc)
                .SetarAssinaturaAplicativoComercial(cFeCancDto.AssinaturaAplicativoComercial)
                .SetarChaveAcesso(cFeCancDto.ChaveAcesso)
                .SetarNumeroCaixa(cFeCancDto.NumeroCaixa)
                .Criar().ToXml();
        }

        /// <summary>
        /// XmlTexto is set after mapping, so the DTO carries the exact string it was parsed from.
        /// </summary>
        public static CFeCancDto ProjectedAsCFeCancDto(this string cfeCancXml)
        {
            var resultado = ProjectedAsDto(cfeCancXml.StringXmlToObject<CFeCanc>());

            resultado.XmlTexto = cfeCancXml;

            return resultado;
        }

        /// <summary>
        /// Ide, Emit, EnderEmit, Dest and Total are dereferenced directly, so the parsed XML must
        /// contain those groups or this throws NullReferenceException. ChaveAcesso comes from the
        /// cancellation's own Id, and ChaveAcessoCfeCancelado comes from ChCanc.
        /// </summary>
        private static CFeCancDto ProjectedAsDto(this CFeCanc cFeCanc)
        {
            return new CFeCancDto()
            {
                ChaveAcesso = cFeCanc.InfCfeCanc.Id,
                ChaveAcessoCfeCancelado = cFeCanc.InfCfeCanc.ChCanc,
                NumeroCaixa = cFeCanc.InfCfeCanc.Ide.NumeroCaixa,
                NumeroSerie = cFeCanc.InfCfeCanc.Ide.nserieSAT,
                NumeroExtrato = cFeCanc.InfCfeCanc.Ide.nCFe,
                DataEmissao = cFeCanc.InfCfeCanc.Ide.dEmi,
                HoraEmissao = cFeCanc.InfCfeCanc.Ide.hEmi,
                AssinaturaQrCode = cFeCanc.InfCfeCanc.Ide.assinaturaQRCODE,
                CnpjEmitente = cFeCanc.InfCfeCanc.Emit.CNPJ,
                IeEmitente = cFeCanc.InfCfeCanc.Emit.IE,
                ImEmitente = cFeCanc.InfCfeCanc.Emit.IM,
                FantasiaEmitente = cFeCanc.InfCfeCanc.Emit.xFant,
                NomeEmitente = cFeCanc.InfCfeCanc.Emit.xNome,
                LogradouroEmitente = cFeCanc.InfCfeCanc.Emit.EnderEmit.xLgr,
                NumeroEmitente = cFeCanc.InfCfeCanc.Emit.EnderEmit.nro,
                ComplementoEmitente = cFeCanc.InfCfeCanc.Emit.EnderEmit.xCpl,
                BairroEmitente = cFeCanc.InfCfeCanc.Emit.EnderEmit.xBairro,
                MunicipioEmitente = cFeCanc.InfCfeCanc.Emit.EnderEmit.xMun,
                CepEmitente = cFeCanc.InfCfeCanc.Emit.EnderEmit.stringCep,
                DocumentoCliente = cFeCanc.InfCfeCanc.Dest.Documento,
                Total = cFeCanc.InfCfeCanc.Total.vCFe,
                InformacaoAdicional = cFeCanc.InfCfeCanc.InfAdic.ProjectedAsDto()
            };
        }
    }
}
