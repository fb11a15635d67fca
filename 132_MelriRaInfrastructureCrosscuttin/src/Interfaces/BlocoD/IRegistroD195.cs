using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD
{
    /// <summary>
    /// Observation lines that belong to a D100. COD_OBS should match a code declared in record
    /// 0460.
    /// </summary>
    public interface IRegistroD195 : IRegistro
    {
        /// <summary>
        /// Código da observação do lançamento fiscal (campo 02 do Registro 0460)
        /// </summary>
        [Ordem(2)]
        string COD_OBS { get; set; }

        /// <summary>
        /// Descrição complementar do código de observação.
        /// </summary>
        [Ordem(3)]
        string TXT_COMPL { get; set; }
    }
}
