/*
 * Null-object promotion item: identifiers and description read as empty and both prices as zero,
 * whatever is assigned, while PrecoReferencia keeps normal storage because it cannot be
 * overridden.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Promocoes
{
    public class ItemPromocaoDtoNull : ItemPromocaoDto
    {
        public override string IdProdutoServico { get { return string.Empty; } }
        public override string CodigoInterno { get { return string.Empty; } }
        public override string CodigoBarras { get { return string.Empty; } }
        public override string Descricao { get { return string.Empty; } }
        public override decimal Preco { get { return 0; } }
        public override decimal PrecoPromocional { get { return 0; } }
    }
}
