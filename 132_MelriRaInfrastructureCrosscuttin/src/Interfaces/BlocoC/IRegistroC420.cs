using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Partial totalizer. COD_TOT_PAR is capped at 7 characters and DESCR_NR_TOT at 30. NR_TOT is
    /// nullable and is written only when set.
    /// </summary>
    public interface IRegistroC420 : IRegistro
    {
        /// <summary>Contador de totalização no registro tipo C425</summary>
        [Field(1, 7)]
        string COD_TOT_PAR { get; set; }

        /// <summary>Valor acumulado da Totalização Parcial</summary>
        [Field(2, Decimals:2)]
        decimal VLR_ACUM_TOT { get; set; }

        /// <summary>Contador de Reduções Z Acumulado</summary>
        [Field(3)]
        int? NR_TOT { get; set; }

        /// <summary>Descrição do Totalizador Parcial do ECF</summary>
        [Field(4, 30)]
        string DESCR_NR_TOT { get; set; }

        /// <summary>
        /// Items summarized under this totalizer.
        /// </summary>
        List<IRegistroC425> RegistroC425 { get; set; }
        /// <summary>
        /// Returns a new C425 for the caller to add.
        /// </summary>
        IRegistroC425 CriarRegistroC425();
        /// <summary>
        /// Appends an item to RegistroC425.
        /// </summary>
        void AdicionarRegistroC425(IRegistroC425 registroC425);
    }
}
