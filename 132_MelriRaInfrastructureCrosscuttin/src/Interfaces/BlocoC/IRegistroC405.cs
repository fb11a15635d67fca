using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Daily Z-reduction. CRO, CRZ and NUM_COO_FIN are int counters read from the printer. GT_FIN
    /// and VL_BRT are written with two decimals.
    /// </summary>
    public interface IRegistroC405 : IRegistro
    {
        /// <summary>Data do Movimento a que se refere a Redução Z</summary>
        [Field(1)]
        DateTime DT_DOC { get; set; }

        /// <summary>Posição do Contador de Reinício de Operação</summary>
        [Field(2)]
        int CRO { get; set; }

        /// <summary>Posição do Contador de Redução Z</summary>
        [Field(3)]
        int CRZ { get; set; }

        /// <summary>Número do Contador de Ordem de Operação do último documento emitido no dia</summary>
        [Field(4)]
        int NUM_COO_FIN { get; set; }

        /// <summary>Valor do Contador de Geral de Operação não Fiscal</summary>
        [Field(5, Decimals:2)]
        decimal GT_FIN { get; set; }

        /// <summary>Venda Bruta Diária</summary>
        [Field(6, Decimals:2)]
        decimal VL_BRT { get; set; }
        /// <summary>
        /// Single PIS/COFINS total for the reduction.
        /// </summary>
        IRegistroC410 RegistroC410 { get; set; }
        /// <summary>
        /// Creates the C410. The result is reached through RegistroC410.
        /// </summary>
        void CriarRegistroC410();
        /// <summary>
        /// Partial totalizers of the reduction.
        /// </summary>
        List<IRegistroC420> RegistroC420 { get; set; }
        /// <summary>
        /// Returns a new C420 without attaching it.
        /// </summary>
        IRegistroC420 CriarRegistroC420();
        /// <summary>
        /// Appends a totalizer to RegistroC420.
        /// </summary>
        void AdicionarRegistroC420(IRegistroC420 registroC420);
        /// <summary>
        /// Documents issued on the reduction day.
        /// </summary>
        List<IRegistroC460> RegistroC460 { get; set; }
        /// <summary>
        /// Returns a new C460 for the caller to add.
        /// </summary>
        IRegistroC460 CriarRegistroC460();
        /// <summary>
        /// Appends a document to RegistroC460.
        /// </summary>
        void AdicionarRegistroC460(IRegistroC460 registroC460);
        /// <summary>
        /// Analytical totals of the reduction.
        /// </summary>
        List<IRegistroC490> RegistroC490 { get; set; }
        /// <summary>
        /// Returns a new C490 for the caller to add.
        /// </summary>
        IRegistroC490 CriarRegistroC490();
        /// <summary>
        /// Appends a total to RegistroC490.
        /// </summary>
        void AdicionarRegistroC490(IRegistroC490 registroC490);
    }
}
