using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM
{
    /// <summary>
    /// One nature-of-revenue line under M800. NAT_REC is a string, so leading zeros are kept.
    /// </summary>
    public interface IRegistroM810 : IRegistro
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
