/*
 * Holds one access key for a multimodal service, starting as empty.
 */
namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    public class ServicoMultimodalDto
    {
        public string ChaveAcesso { get { return crw; } set { crw = value; } }
        private string crw = string.Empty;
    }
}
