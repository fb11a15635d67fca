using MelriRa.Infrastructure.Crosscutting.File;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM
{
    /// <summary>
    /// PIS revenue total for one CST and account. It is broken down into M410 lines by nature of
    /// revenue, and those VL_REC values should add up to VL_TOT_REC.
    /// </summary>
    public interface IRegistroM400 : IRegistro
    {
        /// <summary>
        /// Código da Situação Tributária correspondente (Tabela 4.3.3)
        /// </summary>
        int CST_PIS { get; set; }
        /// <summary>
        /// Valor Total da Receita
        /// </summary>
        decimal VL_TOT_REC { get; set; }
        /// <summary>
        /// Código da conta analítica em que foi escriturado o valor
        /// </summary>
        string COD_CTA { get; set; }
        /// <summary>
        /// Descrição complementar de cada conta analítica
        /// </summary>
        string DESC_COMPL { get; set; }
        /// <summary>
        /// Lista de Registros .
        /// </summary>
        List<IRegistroM410> RegistroM410 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro M410
        /// </summary>
        /// <returns></returns>
        IRegistroM410 CriarRegistroM410();
        /// <summary>
        /// Adiciona uma nova instância de Registro M410 a lista de Registros M410
        /// </summary>
        /// <param name="registroM410"></param>
        void AdicionarRegistroM410(IRegistroM410 registroM410);
    }
}
