namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposProdutoANP
{
    /// <summary>
    /// A fuel product of the ANP (national petroleum agency) product table, by its code.
    /// </summary>
    public class TipoProdutoANP
    {
        public TipoProdutoANP(int codigo, string descricao)
        {
            Codigo = codigo;
            Descricao = descricao;
        }

        public int Codigo { get; }

        public string Descricao { get; }
    }
}
