/*
 * Holds a code, an event code and a description; the description starts empty and both integers
 * start at zero.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class SituacaoManifestacaoDestinatarioCteDto
    {
        public virtual int Codigo { get; set; }

        public virtual int CodigoEvento { get; set; }

        public virtual string Descricao
        {
            get;
            set;
        } = string.Empty;
    }
}
