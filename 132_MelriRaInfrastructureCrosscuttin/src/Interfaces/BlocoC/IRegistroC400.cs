using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Fiscal printer (ECF) equipment. ECF_MOD is limited to 20 characters and ECF_FAB to 21.
    /// ECF_CX is the register number assigned to the ECF.
    /// </summary>
    public interface IRegistroC400 : IRegistro
    {
        /// <summary>Código do modelo do documento fiscal, conforme a Tabela 4.1.1</summary>
        [Field(1, 2)]
        string COD_MOD { get; set; }

        /// <summary>Espécie, marca comercial e modelo do equipamento.</summary>
        [Field(2, 20)]
        string ECF_MOD { get; set; }

        /// <summary>Número de série de fabricação do ECF</summary>
        [Field(3, 21)]
        string ECF_FAB { get; set; }

        /// <summary>Número do Caixa atribuído ao ECF</summary>
        [Field(4)]
        int ECF_CX { get; set; }

        /// <summary>
        /// Z-reductions of this printer.
        /// </summary>
        List<IRegistroC405> RegistroC405 { get; set; }
        /// <summary>
        /// Returns a new C405 for the caller to add.
        /// </summary>
        IRegistroC405 CriarRegistroC405();
        /// <summary>
        /// Appends a reduction to RegistroC405.
        /// </summary>
        void AdicionarRegistroC405(IRegistroC405 registroC405);
    }
}
