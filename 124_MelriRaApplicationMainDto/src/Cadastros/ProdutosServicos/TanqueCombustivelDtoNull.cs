/*
 * Null-object tank: Id and Descricao read as empty, and Numero and Quantidade read as zero.
 * QuantidadeAplicadoFatorConversao is not overridden and keeps any assigned value.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class TanqueCombustivelDtoNull : TanqueCombustivelDto
    {
        public override string Id
        {
            get { return string.Empty; }
        }
        public override int Numero
        {
            get { return 0; }
        }
        public override string Descricao
        {
            get { return string.Empty; }
        }
        public override decimal Quantidade
        {
            get { return 0; }
        }
    }
}
