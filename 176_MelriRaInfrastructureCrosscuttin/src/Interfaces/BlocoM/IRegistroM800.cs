using MelriRa.Infrastructure.Crosscutting.File;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM
{
    /// <summary>
    /// COFINS revenue total for one CST and account, broken down into M810 lines that should add up
    /// to VL_TOT_REC.
    /// </summary>
    public interface IRegistroM800 : IRegistro
    {
        /// <summary>
        /// Código da Situação Tributária correspondente (Tabela 4.3.4)
        /// </summary>
        int CST_COFINS { get; set; }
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
        List<IRegistroM810> RegistroM810 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro M810
        /// </summary>
        /// <returns></returns>
        IRegistroM810 CriarRegistroM810();
        /// <summary>
        /// Adiciona uma nova instância de Registro M810 a lista de Registros M810
        /// </summary>
        /// <param name="registroM810"></param>
        void AdicionarRegistroM810(IRegistroM810 registroM810);
    }
}
