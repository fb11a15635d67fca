/*
 * Base for the typed field values of a quick change: it names which field is meant, and each
 * subclass adds a value of its own kind.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using CamposAlteracoesRapidas = MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas
{
    /// <summary>
    /// KnownType lists every subclass so a DataContractSerializer can carry any of them where
    /// CampoDto is declared.
    /// </summary>
    [KnownType(typeof(CampoInteiroDto))]
    [KnownType(typeof(CampoTextDto))]
    [KnownType(typeof(CampoReferenciaDto))]
    [KnownType(typeof(CampoListaReferenciaDto))]
    [KnownType(typeof(CampoCodigoDescricaoDto))]
    [KnownType(typeof(CampoDecimalDto))]
    [KnownType(typeof(CampoJuroMultaDto))]
    [KnownType(typeof(CampoBooleanDto))]
    public class CampoDto
    {
        public CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida Campo { get; set; }
            = CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.NaoAchado;
        /// <summary>
        /// Read-only text for Campo, computed through HelperEnum on each read.
        /// </summary>
        public string ToText => HelperEnum.RetornarDescricao(Campo);
    }
}
