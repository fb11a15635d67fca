/*
 * Decides whether NT2018005 content and the data checked by PodeGerarInformacoesResponsavelTecnico
 * may be generated, using one fixed cut-off date per rule and the environment. The ConfiguracaoNfe
 * overload stores the environment, UF code and document type in static fields. The parameterless
 * methods read those fields, so the overload must run first, and its values are shared by every
 * caller until the next call.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes
{
    public class VersaoNotasTecnicas
    {
        private static TipoAmbiente _tipoAmbiente;
        private static int _codigoUfEmitente;
        private static bool _tipoDocumentoNfe;

        public static bool GerarInformacaoNT2018005(ConfiguracaoNfe configuracaoNfe)
        {
            _tipoAmbiente = configuracaoNfe.TipoAmbiente;
            _codigoUfEmitente = configuracaoNfe.CodigoUfEmitente;
            _tipoDocumentoNfe = configuracaoNfe.TipoDocumento == Enum.TipoDocumento.Nfe;
            return GerarInformacaoNT2018005();
        }

        public static bool GerarInformacaoNT2018005()
        {
            // UF code 23 with a document type other than Nfe gets false before any date check.
            if (_codigoUfEmitente == 23 && !_tipoDocumentoNfe)
                return false;

            var dataPermitivaEnvioNT2018005 = new DateTime(2019, 05, 07);
            // Homologacao passes at any date; otherwise today's local date must have reached the
            // cut-off.
            return DateTime.Now.Date >= dataPermitivaEnvioNT2018005 || _tipoAmbiente == TipoAmbiente.Homologacao;
        }

        public static bool PodeGerarInformacoesResponsavelTecnico()
        {
            var dataPermitivaEnvioNT2018005 = new DateTime(2019, 06, 3);
            return DateTime.Now.Date >= dataPermitivaEnvioNT2018005 || _tipoAmbiente == TipoAmbiente.Homologacao;
        }
    }
}
