using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM
{
    /// <summary>
    /// One nature-of-revenue line under M400. NAT_REC is kept as a string, so any leading zeros in
    /// the code are preserved.
    /// </summary>
    public interface IRegistroM410 : IRegistro
    {
        /// <summary>
        /// Natureza da Receita (Tabela 4.3.5)
        /// </summary>
        string NAT_REC { get; set; }
        /// <summary>
        /// Valor da Receita
        /// </summary>
        decimal VL_REC { get; set; }
        /// <summary>
        /// Código da conta analítica em que foi escriturado o valor
        /// </summary>
        string COD_CTA { get; set; }
        /// <summary>
        /// Descrição complementar de cada conta analítica
        /// </summary>
        string DESC_COMPL { get; set; }
    }
}
