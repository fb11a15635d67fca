using MelriRa.Infrastructure.Crosscutting.File;
using System; using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Z reduction record of one ECF day. It holds the day's counters, CRO, CRZ and NUM_COO_FIN,
    /// and its totals, GT_FIN and VL_BRT.
    /// </summary>
    public interface IRegistroC405 : IRegistro
    {
        /// <summary>
        /// 02 - DT_DOC N 8 - N DATA Data do movimento correspondente à Redução Z.
        /// </summary>
        DateTime DT_DOC { get; set; }

        /// <summary>
        /// 03 - CRO N - - N Posição do Contador de Reinício de Operação.
        /// </summary>
        int CRO { get; set; }

        /// <summary>
        /// 04 - CRZ N - - N Posição do Contador de Redução Z.
        /// </summary>
        int CRZ { get; set; }

        /// <summary>
        /// 05 - NUM_COO_FIN N - - N Número do Contador de Ordem de Operação do último documento emitido no dia.
        /// </summary>
        int NUM_COO_FIN { get; set; }

        /// <summary>
        /// 06 - GT_FIN N - - N Valor do Grande Total final.
        /// </summary>
        decimal GT_FIN { get; set; }

        /// <summary>
        /// 07 - VL_BRT N - - N Valor da Venda Bruta.
        /// </summary>
        decimal VL_BRT { get; set; }

        /// <summary>
        /// PIS revenue breakdown records for this Z reduction. RegistroC485 is the matching list
        /// for COFINS.
        /// </summary>
        List<IRegistroC481> RegistroC481 { get; set; }

        /// <summary>
        /// Returns a new PIS breakdown record.
        /// </summary>
        IRegistroC481 CriarRegistroC481();

        /// <summary>
        /// Appends a PIS breakdown record to RegistroC481.
        /// </summary>
        void AdicionarRegistroC481(IRegistroC481 registroC481);

        /// <summary>
        /// COFINS revenue breakdown records for this Z reduction. RegistroC481 is the matching list
        /// for PIS.
        /// </summary>
        List<IRegistroC485> RegistroC485 { get; set; }

        /// <summary>
        /// Returns a new COFINS breakdown record.
        /// </summary>
        IRegistroC485 CriarRegistroC485();

        /// <summary>
        /// Appends a COFINS breakdown record to RegistroC485.
        /// </summary>
        void AdicionarRegistroC485(IRegistroC485 registroC485);
    }
}
