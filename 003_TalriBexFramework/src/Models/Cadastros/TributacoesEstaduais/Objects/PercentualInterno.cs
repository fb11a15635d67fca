namespace TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Objects
{
    /// <summary>
    /// The destination state's internal ICMS rate that a substitution uses.
    /// </summary>
    public class PercentualInterno
    {
        public PercentualInterno(decimal valor)
        {
            Valor = valor;
        }

        public decimal Valor { get; }
    }
}
