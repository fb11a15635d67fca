using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    /// <summary>
    /// Single complementary code of up to 3 characters, chosen from table 4.4.3.
    /// </summary>
    public interface IRegistroC177 : IRegistro
    {
        /// <summary>
        /// Código da informação complementar para cigarros (Tabela 4.4.3)
        /// </summary>
        [Field(1, 3)]
        string COD_INF_ITEM { get; set; }
    }
}
