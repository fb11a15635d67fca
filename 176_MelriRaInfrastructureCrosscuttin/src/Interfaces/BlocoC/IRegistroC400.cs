using MelriRa.Infrastructure.Crosscutting.File;
using System; using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C400: equipamento ECF (código 2D e 60)
    /// </summary>
    public interface IRegistroC400 : IRegistro
    {
        /// <summary>
        /// 02 - COD_MOD C 02 - N Código do modelo do equipamento (Tabela 4.1.1)
        /// </summary>
        string COD_MOD { get; set; }

        /// <summary>
        /// 03 - ECF_MOD C - - N Modelo do equipamento
        /// </summary>
        string ECF_MOD { get; set; }

        /// <summary>
        /// 04 - ECF_FAB C - - N Número de fabricação do equipamento
        /// </summary>
        string ECF_FAB { get; set; }

        /// <summary>
        /// 05 - ECF_CX N - - N Número do caixa atribuído ao ECF
        /// </summary>
        int ECF_CX { get; set; }

        /// <summary>
        /// Z reduction records of this equipment. ECF_CX identifies the till that the equipment is
        /// assigned to.
        /// </summary>
        List<IRegistroC405> RegistroC405 { get; set; }
        
        /// <summary>
        /// Returns a new Z reduction record. Its signature does not say whether the record is also
        /// added to RegistroC405.
        /// </summary>
        IRegistroC405 CriarRegistroC405();
        
        /// <summary>
        /// Appends a Z reduction record to RegistroC405.
        /// </summary>
        void AdicionarRegistroC405(IRegistroC405 registroC405);
    }
}
