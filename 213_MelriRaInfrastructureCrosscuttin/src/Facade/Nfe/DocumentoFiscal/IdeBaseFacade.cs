/*
 * Builds the identification tag of an NFe from a long list of scalar arguments in a protected
 * constructor, so only derived facades can create it. Most arguments are copied straight onto Ide
 * properties, and a few are converted first. The governmental purchase group is attached only for
 * governmental sales, and the finished object is exposed through Obter.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using System;
using TipoNotaCredito = MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe.TipoNotaCredito;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public abstract class IdeBaseFacade : IIdeBaseFacade
    {
        protected IdeBaseFacade(int codigoUf, string naturezaOperacao, string modelo, int serie, long numero,
            DateTime dataHoraEmissao, int tipoNotaFiscal, int? indicadorDestino, int codigoMunicipio, int codigoMunicipioIbs, int tipoImpresso, int tipoEmissao,
            int tipoAmbiente, int finalidadeNfe, TipoNotaCredito tipoNotaCredito, TipoNotaDebito tipoNotaDebito, int indicadorOperacaoConsumidor, int indicadorPresencaComprador,
            int processoEmissaoNfe, DateTime dataHoraContingencia, string justificativa, string codigoNotaFiscal, string digitoVerificador, IndicadorIntermediador indicadorIntermediador, bool vendaOrgaoGovernamental, OrgaoGovernamental orgaoGovernamental, decimal percentualReducaoAliquota,
            TipoOperacaoEnteGovernamental tipoOperacaoEnteGovernamental, string chaveAcessoDocumentoAnteriorGovernamental, int indicadorLocalOperacao)
        {
            // The nature of operation has special characters removed before RemoverAcentos runs.
            // The credit note, debit note and intermediary enums are stored as numeric text, so a
            // member with value 2 becomes "2", and the check digit string is converted with ToInt.
            // dhCont and xJust are copied whatever the emission type.
            Ide = new Ide
            {
                cUF = codigoUf,
                natOp = HelperString.RemoverAcentos(naturezaOperacao.RemoverCaracteresEspeciaisParaNfe(), false),
                mod = modelo,
                serie = serie,
                nNF = numero,
                dhEmi = dataHoraEmissao,
                tpNF = tipoNotaFiscal,
                idDest = indicadorDestino,
                cMunFG = codigoMunicipio,
                CodigoMunicipioConsumo = codigoMunicipioIbs,
                tpImp = tipoImpresso,
                tpEmis = tipoEmissao,
                tpAmb = tipoAmbiente,
                finNFe = finalidadeNfe,
                tpNFCredito = ((int)tipoNotaCredito).ToString(),
                tpNFDebito = ((int)tipoNotaDebito).ToString(),
                indFinal = indicadorOperacaoConsumidor,
                indPres = indicadorPresencaComprador,
                procEmi = processoEmissaoNfe,
                dhCont = dataHoraContingencia,
                xJust = justificativa,
                cNF = codigoNotaFiscal,
                cDV = digitoVerificador.ToInt(),
                indIntermed = ((int)indicadorIntermediador).ToString(),
                CodigoIndicadorLocalOperacao = indicadorLocalOperacao
            };

            // When vendaOrgaoGovernamental is false, the four governmental arguments are ignored
            // and no purchase group is set.
            if(vendaOrgaoGovernamental)
            {
                // A null or empty previous-document key is stored as null rather than as an empty
                // string.
                Ide.SetarGrupoCompraGovernamental(new gCompraGov
                {
                    tpEnteGov = (int)orgaoGovernamental,
                    pRedutor = percentualReducaoAliquota,
                    tpOperGov = (int)tipoOperacaoEnteGovernamental,
                    refDFeAnt = chaveAcessoDocumentoAnteriorGovernamental.IsNullOrEmpty() ? null : chaveAcessoDocumentoAnteriorGovernamental
                });
            }
        }

        /// <summary>
        /// The protected setter lets derived facades replace or adjust the tag after construction;
        /// Obter returns whatever it holds at call time.
        /// </summary>
        protected Ide Ide { get; set; }

        /// <summary>
        /// The as cast returns null when TIde is not compatible with Ide.
        /// </summary>
        public TIde Obter<TIde>() where TIde : class
        {
            return Ide as TIde;
        }
    }
}
