using MelriRa.Infrastructure.Crosscutting.File;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C860: identificação do SAT-CF-e (código 59)
    /// </summary>
    public interface IRegistroC860 : IRegistro
    {
        /// <summary>
        /// Código do modelo do documento fiscal, conforme a Tabela 4.1.1 (campo 02 do Registro 0450)
        /// </summary>
        string COD_MOD { get; set; }

        /// <summary>
        /// Número de série do equipamento SAT-CF-e atribuído pela SEFAZ.
        /// </summary>
        string NR_SAT { get; set; }

        /// <summary>
        /// Data de emissão dos documentos
        /// </summary>
        DateTime DT_DOC { get; set; }

        /// <summary>
        /// Número do documento inicial.
        /// </summary>
        long DOC_INI { get; set; }

        /// <summary>
        /// Número do documento final
        /// </summary>
        long DOC_FIM { get; set; }

        /// <summary>
        /// Item records of this SAT-CF-e range. In these records CST_PIS and CST_COFINS are
        /// strings, not integers.
        /// </summary>
        List<IRegistroC870> RegistroC870 { get; set; }
        
        /// <summary>
        /// Returns a new item record. Its signature does not say whether the record is also added
        /// to RegistroC870.
        /// </summary>
        IRegistroC870 CriarRegistroC870();
        
        /// <summary>
        /// Appends an item record to RegistroC870.
        /// </summary>
        void AdicionarRegistroC870(IRegistroC870 registroC870);

        /// <summary>
        /// Revenue breakdown records of this SAT-CF-e range, carrying both PIS and COFINS. Their
        /// quantity fields are described as zero for any CFOP other than 5.405.
        /// </summary>
        List<IRegistroC880> RegistroC880 { get; set; }

        /// <summary>
        /// Returns a new breakdown record.
        /// </summary>
        IRegistroC880 CriarRegistroC880();

        /// <summary>
        /// Appends a breakdown record to RegistroC880.
        /// </summary>
        void AdicionarRegistroC880(IRegistroC880 registroC880);
    }
}
