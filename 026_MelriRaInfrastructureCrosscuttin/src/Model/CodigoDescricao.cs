namespace MelriRa.Infrastructure.Crosscutting.Model
{
    /// <summary>
    /// A numbered option with its text: the base of the fixed lists (environments, formulas,
    /// indicators, ...) that combo boxes offer and documents store by code.
    /// </summary>
    public class CodigoDescricao
    {
        protected CodigoDescricao()
        {
        }

        public CodigoDescricao(int codigo, string descricao)
        {
            Codigo = codigo;
            Descricao = descricao;
        }

        public int Codigo { get; protected set; }

        public string Descricao { get; protected set; }
    }
}
