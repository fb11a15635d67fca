/*
 * Defines the two identification facades that IdeFacadeFactory.Criar chooses between. Both derive
 * from IdeBaseFacade and forward the same thirty values to its constructor. The base constructor
 * runs before either class body, so IdeNfeFacade can then complete the Ide object exposed by the
 * base with referenced documents, exit/entry date and expected delivery date. IdeNfceFacade adds
 * nothing to the base. Those three Ide members are therefore left as the base constructor left
 * them.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using INFrefFacade = MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.INFrefFacade;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Has an empty body. Every value comes from the base constructor call, and no
    /// referenced-document, exit/entry or delivery date parameters are accepted.
    /// </summary>
    public class IdeNfceFacade : IdeBaseFacade
    {
        public IdeNfceFacade(int codigoUf, string naturezaOperacao, string modelo, int serie, long numero, DateTime dataHoraEmissao, int tipoNotaFiscal, int? indicadorDestino, int codigoMunicipio, int codigoMunicipioIbs, int tipoImpresso, int tipoEmissao, int tipoAmbiente, int finalidadeNfe, TipoNotaCredito tipoNotaCredito, TipoNotaDebito tipoNotaDebito, int indicadorOperacaoConsumidor, int indicadorPresencaComprador, int processoEmissaoNfe, DateTime dataHoraContingencia, string justificativa, string codigoNotaFiscal, string digitoVerificador, IndicadorIntermediador indicadorIntermediador, bool vendaOrgaoGovernamental, OrgaoGovernamental orgaoGovernamental, decimal percentualReducaoAliquota, TipoOperacaoEnteGovernamental tipoOperacaoEnteGovernamental, string chaveAcessoDocumentoAnteriorGovernamental, int indicadorLocalOperacao)
            : base(codigoUf, naturezaOperacao, modelo, serie, numero, dataHoraEmissao, tipoNotaFiscal, indicadorDestino, codigoMunicipio, codigoMunicipioIbs, tipoImpresso, tipoEmissao, tipoAmbiente, finalidadeNfe, tipoNotaCredito, tipoNotaDebito, indicadorOperacaoConsumidor, indicadorPresencaComprador, processoEmissaoNfe, dataHoraContingencia, justificativa, codigoNotaFiscal, digitoVerificador, indicadorIntermediador, vendaOrgaoGovernamental, orgaoGovernamental, percentualReducaoAliquota, tipoOperacaoEnteGovernamental, chaveAcessoDocumentoAnteriorGovernamental, indicadorLocalOperacao)
        { }
    }

    /// <summary>
    /// Accepts three more parameters than IdeNfceFacade and applies them after the base constructor
    /// has set up Ide.
    /// </summary>
    public class IdeNfeFacade : IdeBaseFacade
    {
        public IdeNfeFacade(int codigoUf, string naturezaOperacao, string modelo, int serie, long numero, DateTime dataHoraEmissao, int tipoNotaFiscal, int? indicadorDestino, int codigoMunicipio, int codigoMunicipioIbs, int tipoImpresso, int tipoEmissao, int tipoAmbiente, int finalidadeNfe, TipoNotaCredito tipoNotaCredito, TipoNotaDebito tipoNotaDebito, int indicadorOperacaoConsumidor, int indicadorPresencaComprador, int processoEmissaoNfe, DateTime dataHoraContingencia, string justificativa, string codigoNotaFiscal, string digitoVerificador, DateTime dataHoraSaidaEntrada, INFrefFacade nFrefFacade, IndicadorIntermediador indicadorIntermediador, bool vendaOrgaoGovernamental, OrgaoGovernamental orgaoGovernamental, decimal percentualReducaoAliquota, TipoOperacaoEnteGovernamental tipoOperacaoEnteGovernamental, DateTime dataPrevisaoEntrega, string chaveAcessoDocumentoAnteriorGovernamental, int indicadorLocalOperacao)
            : base(codigoUf, naturezaOperacao, modelo, serie, numero, dataHoraEmissao, tipoNotaFiscal, indicadorDestino, codigoMunicipio, codigoMunicipioIbs, tipoImpresso, tipoEmissao, tipoAmbiente, finalidadeNfe, tipoNotaCredito, tipoNotaDebito, indicadorOperacaoConsumidor, indicadorPresencaComprador, processoEmissaoNfe, dataHoraContingencia, justificativa, codigoNotaFiscal, digitoVerificador, indicadorIntermediador, vendaOrgaoGovernamental, orgaoGovernamental, percentualReducaoAliquota, tipoOperacaoEnteGovernamental, chaveAcessoDocumentoAnteriorGovernamental, indicadorLocalOperacao)
        {
            // A null facade leaves NFref null. Otherwise the facade's Obter is asked for a
            // List<NFref>, whose result depends on what that facade holds.
            Ide.NFref = nFrefFacade == null ? null : nFrefFacade.Obter<List<NFref>>();
            // Assigned unconditionally, so when the builder never set a date, default(DateTime) is
            // written here. The same applies to dPrevEntrega below.
            Ide.dhSaiEnt = dataHoraSaidaEntrada;
            Ide.dPrevEntrega = dataPrevisaoEntrega;
        }
    }
}
