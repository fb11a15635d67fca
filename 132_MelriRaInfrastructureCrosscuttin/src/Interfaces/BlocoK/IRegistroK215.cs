using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    /// <summary>
    /// Registro dos Insumos Estimados por Ordem de Produção
    /// </summary>
    public interface IRegistroK215 : IRegistro
    {
        /// <summary>
        /// Código do item utilizado e consumido na OP (Campo COD_ITEM do registro 0200)
        /// </summary>
        [Ordem(2)]
        string COD_ITEM_DES { get; set; }

        /// <summary>
        /// Quantidade utilizada no processo de produção
        /// </summary>
        [Ordem(3)]
        decimal QTD_DES { get; set; }
    }
}
