/*
 * Null object: getters always return 0 or empty, while the inherited setters still write fields
 * that these getters ignore.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.InformacoesExtras
{
    public class InformacaoExtraDtoNull : InformacaoExtraDto
    {
        public override long Codigo => 0;
        public override string Descricao => string.Empty;
        public override string Informacao => string.Empty;
    }
}
