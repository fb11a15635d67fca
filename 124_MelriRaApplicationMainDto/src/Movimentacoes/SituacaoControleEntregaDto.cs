/*
 * Records a delivery-control situation as an integer code with description, colour, command text
 * and note. Each string defaults to empty rather than null.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class SituacaoControleEntregaDto
    {
        public int Codigo { get; set; }
        public string Descricao
        {
            get;
            set;
        } = string.Empty;

        public string Cor
        {
            get;
            set;
        } = string.Empty;

        public string DescricaoComando
        {
            get;
            set;
        } = string.Empty;

        public string Observacao
        {
            get;
            set;
        } = string.Empty;
    }
}
