/*
 * NF-e web service operations numbered consecutively from 0 to 12; unlike EventoNFe these values
 * are indexes, not event codes, so Econf is 11 here but 110750 there.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums
{
    public enum ServicoNFe
    {
        ConsultaSituacaoNFe = 0,
        ConsultaStatusServicoNFe = 1,
        InutilizarNumerosNFe = 2,
        ConsultaSituacaoLoteNFe = 3,
        EnviarLoteNFe = 4,
        EnviarLoteNFeZip = 5,
        EventoCCe = 6,
        EventoManifestacaoDestinatario = 7,
        EventoCancelamento = 8,
        DistribuicaoInformacoesDFe = 9,
        EventoCancelamentoSubstituicao = 10,
        Econf = 11, 
        EconfCancelamento = 12, 
    }
}
