/*
 * Pairs a text with a reference string, both empty by default, plus an Ativo flag that starts
 * true. PesquisaDto lists it as a known type, so it can travel in Informacao.
 */
using MelriRa.Application.Main.Dto;

namespace MelriRa.Application.Main.Dto
{
    public class TextoReferenciaDto : InformacaoBaseDto
    {
        private string texto = string.Empty;
        private string referencia = string.Empty;

        public string Texto
        {
            get { return texto; }
            set { texto = value; }
        }

        public string Referencia
        {
            get { return referencia; }
            set { referencia = value; }
        }

        public bool Ativo { get; set; } = true;
    }
}
