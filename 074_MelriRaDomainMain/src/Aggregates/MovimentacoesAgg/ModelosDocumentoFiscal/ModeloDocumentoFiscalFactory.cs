/*
 * Maps a numeric document-model code to a new instance of the matching ModeloDocumentoFiscal
 * subclass. Callers pass the code to Criar and get a fresh object on each call. For the subclasses
 * whose constructors are shown, the returned object's Codigo equals the code passed in, so the int
 * leads back to the same type. Codes with no case fall through to NotaFiscal.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class ModeloDocumentoFiscalFactory
    {
        /// <summary>
        /// Returns a new object on every call, never a shared one, so callers can keep or change an
        /// instance without affecting others. Criar is virtual, so a subclass can override the
        /// mapping. Example: Criar(26) returns NotaFiscalServicoTransporte, whose constructor sets
        /// Codigo 26 and model "07".
        /// </summary>
        public virtual ModeloDocumentoFiscal Criar(int codigo)
        {
            // Case order does not matter in a C# switch, so the out-of-sequence cases for 10 and
            // 30 behave like the rest, and each code appears once.
            switch (codigo)
            {
                case 2:
                    return new NotaFiscalAvulsa();
                case 3:
                    return new NotaFiscalVendaConsumidor();
                case 4:
                    return new NotaFiscalEletronica();
                case 5:
                    return new CupomFiscalBilhetePassagem();
                case 6:
                    return new NotaFiscalProdutor();
                case 7:
                    return new NotaFiscalEnergiaEletrica();
                case 8:
                    return new BilhetePassagemRodoviario();
                case 9:
                    return new BilhetePassagemAquaviario();
                case 11:
                    return new BilhetePassagemFerroviario();
                case 12:
                    return new DespachoTransporte();
                case 13:
                    return new ResumoMovimentoDiario();
                case 14:
                    return new OrdemColetaCargas();
                case 15:
                    return new NotaFiscalServicoComunicacao();
                case 16:
                    return new NotaFiscalServicoTelecomunicacao();
                case 17:
                    return new Gnre();
                case 18:
                    return new AutorizacaoCarregamentoTransporte();
                case 19:
                    return new ManifestoCarga();
                case 20:
                    return new NotaFiscalGasCanalizado();
                case 21:
                    return new NotaFiscalAguaCanalizada();
                case 22:
                    return new CupomFiscalEletronico();
                case 10:
                    return new BilhetePassagemNotaBagagem();
                case 23:
                    return new NotaFiscalPrestacaoServico();
                case 25:
                    return new CupomFiscal();
                case 26:
                    return new NotaFiscalServicoTransporte();
                case 27:
                    return new ConhecimentoTransporteRodoviarioCargas();
                case 28:
                    return new ConhecimentoTransporteCargasAvulso();
                case 29:
                    return new ConhecimentoTransporteAquaviarioCargas();
                case 31:
                    return new ConhecimentoTransporteFerroviarioCargas();
                case 33:
                    return new NotaFiscalTransporteFerroviarioCargas();
                case 34:
                    return new ConhecimentoTransporteEletronico();
                case 30:
                    return new ConhecimentoAereo();
                case 35:
                    return new NotaFiscalServicos();
                case 36:
                    return new NotaFiscalEnergiaEletricaEletronica();
                case 37:
                    return new ConhecimentoTransporteEletronicoOutrosServicos();
                case 38:
                    return new NotaFiscalFaturaServicosComunicacaoEletronica();
                // Any code without a case lands here and yields NotaFiscal rather than an
                // exception, for example 0, 1, 24, any negative number or anything above 38. This
                // method therefore does not detect an unknown code.
                default:
                    return new NotaFiscal();
            }
        }
    }
}
