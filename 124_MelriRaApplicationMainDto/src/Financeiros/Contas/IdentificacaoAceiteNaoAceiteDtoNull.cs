/*
 * Placeholder accept flag that reports code 0 with an empty description and empty value text.
 */
namespace MelriRa.Application.Main.Dto.Financeiros.Contas
{
    public class IdentificacaoAceiteNaoAceiteDtoNull : IdentificacaoAceiteNaoAceiteDto
    {
        public override int Codigo => 0;
        public override string Descricao => string.Empty;
        public override string Valor => string.Empty;
    }
}
