/*
 * Keeps a catalogue of fiscal document models. The integer constants give each model its code,
 * Dados builds one instance of every model class, and the lookup methods search that collection by
 * code or by model string, or pick a model from an access key. The model classes shown pass their
 * constant as the first base-constructor argument, so the constants and the classes must stay in
 * step. Dados is rebuilt on every read, so each lookup creates fresh instances and no objects are
 * shared between calls.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public static class ModelosDocumentoFiscal
    {
        /// <summary>
        /// Codes run from 1 to 38 without gaps, one per entry in Dados, and each is passed to the
        /// base constructor of the matching model class.
        /// </summary>
        public const int NotaFiscal = 1;
        public const int NotaFiscalAvulsa = 2;
        public const int NotaFiscalVendaConsumidor = 3;
        public const int NotaFiscalEletronica = 4;
        public const int CupomFiscalBilhetePassagem = 5;
        public const int NotaFiscalProdutor = 6;
        public const int NotaFiscalEnergiaEletrica = 7;
        public const int BilhetePassagemRodoviario = 8;
        public const int BilhetePassagemAquaviario = 9;
        public const int BilhetePassagemNotaBagagem = 10;
        public const int BilhetePassagemFerroviario = 11;
        public const int DespachoTransporte = 12;
        public const int ResumoMovimentoDiario = 13;
        public const int OrdemColetaCargas = 14;
        public const int NotaFiscalServicoComunicacao = 15;
        public const int NotaFiscalServicoTelecomunicacao = 16;
        public const int Gnre = 17;
        public const int AutorizacaoCarregamentoTransporte = 18;
        public const int ManifestoCarga = 19;

        public const int NotaFiscalGasCanalizado = 20;
        public const int NotaFiscalAguaCanalizada = 21;
        public const int CupomFiscalEletronico = 22;
        public const int NotaFiscalPrestacaoServico = 23;
        public const int NotaFiscalConsumidorEletronica = 24;
        public const int CupomFiscal = 25;
        public const int NotaFiscalServicoTransporte = 26;
        public const int ConhecimentoTransporteRodoviarioCargas = 27;
        public const int ConhecimentoTransporteCargasAvulso = 28;
        public const int ConhecimentoTransporteAquaviarioCargas = 29;
        public const int ConhecimentoAereo = 30;
        public const int ConhecimentoTransporteFerroviarioCargas = 31;
        public const int ConhecimentoTrasnporteMultimodalCargas = 32;
        public const int NotaFiscalTransporteFerroviarioCargas = 33;
        public const int ConhecimentoTransporteEletronico = 34;
        public const int NotaFiscalServicos = 35;
        public const int NotaFiscalEnergiaEletricaEletronica = 36;
        public const int ConhecimentoTransporteEletronicoOutrosServicos = 37;
        public const int NotaFiscalFaturaServicosComunicacaoEletronica = 38;

        /// <summary>
        /// Searches a freshly built Dados one entry at a time and returns null when no entry's
        /// Codigo equals the given code.
        /// </summary>
        public static ModeloDocumentoFiscal ObterPorCodigo(int codigo)
        {
            return Dados.FirstOrDefault(x => x.Codigo.Equals(codigo));
        }

        /// <summary>
        /// Uses Equals on each entry's Modelo, so only an exact match counts; returns null when
        /// nothing matches.
        /// </summary>
        public static ModeloDocumentoFiscal ObterPorModelo(string modelo)
        {
            return Dados.FirstOrDefault(x => x.Modelo.Equals(modelo));
        }

        /// <summary>
        /// Every read allocates a new HashSet of 38 new instances, so repeated lookups return
        /// objects that are distinct by reference, and calling this in a loop repeats the
        /// allocation.
        /// </summary>
        public static IReadOnlyCollection<ModeloDocumentoFiscal> Dados => new HashSet<ModeloDocumentoFiscal>
        {
            new NotaFiscalEletronica(),
            new NotaFiscal(),
            new NotaFiscalAvulsa(),
            new NotaFiscalVendaConsumidor(),
            new CupomFiscalBilhetePassagem(),
            new NotaFiscalProdutor(),
            new NotaFiscalEnergiaEletrica(),
            new BilhetePassagemRodoviario(),
            new BilhetePassagemAquaviario(),
            new BilhetePassagemNotaBagagem(),
            new BilhetePassagemFerroviario(),
            new DespachoTransporte(),
            new ResumoMovimentoDiario(),
            new OrdemColetaCargas(),
            new NotaFiscalServicoComunicacao(),
            new NotaFiscalServicoTelecomunicacao(),
            new Gnre(),
            new AutorizacaoCarregamentoTransporte(),
            new ManifestoCarga(),
            new NotaFiscalGasCanalizado(),
            new NotaFiscalAguaCanalizada(),
            new CupomFiscalEletronico(),
            new NotaFiscalPrestacaoServico(),
            new NotaFiscalConsumidorEletronica(),
            new CupomFiscal(),
            new NotaFiscalServicoTransporte(),
            new ConhecimentoTransporteRodoviarioCargas(),
            new ConhecimentoTransporteCargasAvulso(),
            new ConhecimentoTransporteAquaviarioCargas(),
            new ConhecimentoAereo(),
            new ConhecimentoTransporteFerroviarioCargas(),
            new ConhecimentoTransporteMultimodalCargas(),
            new NotaFiscalTransporteFerroviarioCargas(),
            new ConhecimentoTransporteEletronico(),
            new NotaFiscalServicos(),
            new NotaFiscalEnergiaEletricaEletronica(),
            new ConhecimentoTransporteEletronicoOutrosServicos(),
            new NotaFiscalFaturaServicosComunicacaoEletronica()
        };

        public static ModeloDocumentoFiscal ObterPorChaveAcesso(string chaveAcesso)
        {
            // The constant NotaFiscalGasCanalizado, whose value is 20, is passed to CopiarTexto as
            // the second argument along with 2 and true, and the text it returns is treated as the
            // model string.
            var modelo = HelperString.CopiarTexto(chaveAcesso, NotaFiscalGasCanalizado, 2, true);

            // Only five model strings are recognised. Each case returns a new instance rather than
            // the Dados entry, matching the class whose constructor passes the same string; for
            // example, "55" gives NotaFiscalEletronica.
            switch (modelo)
            {
                case "55":
                    return new NotaFiscalEletronica();

                case "65":
                    return new NotaFiscalConsumidorEletronica();

                case "57":
                    return new ConhecimentoTransporteEletronico();

                case "59":
                    return new CupomFiscalEletronico();
                
                case "67":
                    return new ConhecimentoTransporteEletronicoOutrosServicos();
                
                // Any other text, including model strings of other entries in Dados, falls back to
                // NotaFiscal instead of null, unlike the other two lookups.
                default:
                    return new NotaFiscal();
            }
        }
    }
}
