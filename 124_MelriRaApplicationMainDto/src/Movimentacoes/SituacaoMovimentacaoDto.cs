/*
 * Describes a movement situation by code, description, colour and command text. The strings
 * default to empty, so readers need no null checks until something assigns null.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class SituacaoMovimentacaoDto
    {
        public virtual int Codigo { get; set; }

        public virtual string Descricao
        {
            get;
            set;
        } = string.Empty;

        public virtual string Cor
        {
            get;
            set;
        } = string.Empty;

        public virtual string DescricaoComando
        {
            get;
            set;
        } = string.Empty;
    }
}
