/*
 * Placeholder file purpose that reports code 0 and an empty description.
 */
namespace MelriRa.Application.Main.Dto.Financeiros.Contas
{
    public class FinalidadeArquivoRemessaRetornoDtoNull : FinalidadeArquivoRemessaRetornoDto
    {
        public override int Codigo => 0;
        public override string Descricao => string.Empty;
    }
}
