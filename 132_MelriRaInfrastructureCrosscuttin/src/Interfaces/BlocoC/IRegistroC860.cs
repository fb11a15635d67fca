using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// SAT equipment summary for one day. DOC_INI and DOC_FIM are longs bounding the range of
    /// coupons issued.
    /// </summary>
    public interface IRegistroC860 : IRegistro
    {
        /// <summary>
        /// Código do modelo do documento fiscal, conforme a Tabela 4.1.1
        /// </summary>
        [Field(1, 2)]
        string COD_MOD { get; set; }

        /// <summary>
        /// Número de série do equipamento SAT
        /// </summary>
        [Field(2, 9)]
        string NR_SAT{ get; set; }

        /// <summary>
        /// Data do movimento de comercialização
        /// </summary>
        [Field(3)]
        DateTime DT_DOC { get; set; }

        /// <summary>
        /// CF-e de emissão própria inicial do intervalo de numeração
        /// </summary>
        [Field(4)]
        long DOC_INI { get; set; }

        /// <summary>
        /// CF-e de emissão própria final do intervalo de numeração
        /// </summary>
        [Field(5)]
        long DOC_FIM { get; set; }

        /// <summary>
        /// Analytical totals of the summary.
        /// </summary>
        List<IRegistroC890> RegistroC890 { get; set; }
        /// <summary>
        /// Returns a new C890 for the caller to add.
        /// </summary>
        IRegistroC890 CriarRegistroC890();
        /// <summary>
        /// Appends a total to RegistroC890.
        /// </summary>
        void AdicionarRegistroC890(IRegistroC890 registroC890);
    }
}
