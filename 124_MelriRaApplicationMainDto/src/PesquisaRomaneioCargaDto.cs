/*
 * Search filter placed in PesquisaDto.Informacao: free text that defaults to empty, plus an
 * integer status code that defaults to zero.
 */
namespace MelriRa.Application.Main.Dto
{
    public class PesquisaRomaneioCargaDto : InformacaoBaseDto
    {
        private string informacao = string.Empty;
        
        public string Informacao
        {
            get { return informacao; }
            set { informacao = value; }
        }

        public int SituacaoCodigo { get; set; }
    }
}
