/*
 * Ten NF-e service operations valued 0 to 9 in declaration order, without Description attributes,
 * so reordering changes their numbers.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum ServicosNfe
    {
        ConsultaSituacaoNFe,
        ConsultaStatusServicoNFe,
        InutilizarNumerosNFe,
        ConsultaSituacaoLoteNFe,
        EnviarLoteNFe,
        EventoCCe,
        EventoManifestacaoDestinatario,
        EventoCancelamento,
        DistribuicaoInformacoesDFe,
        DownloadNFe
    }
}
