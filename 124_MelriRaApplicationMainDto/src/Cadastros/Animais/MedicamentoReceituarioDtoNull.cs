/*
 * Blank prescribed-medication line whose nested dose and administration route are null objects
 * instead of null.
 */
using MelriRa.Application.Main.Dto.Cadastros.Doses;
using MelriRa.Application.Main.Dto.Cadastros.TipoAdministracao;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    public class MedicamentoReceituarioDtoNull : MedicamentoReceituarioDto
    {
        public override string Medicamento => string.Empty;
        /// <summary>
        /// Each read builds a new DoseDtoNull, so two reads return different instances and
        /// reference comparison between them fails.
        /// </summary>
        public override DoseDto Dose => new DoseDtoNull();
        public override TipoAdministracaoDto TipoAdministracao => new TipoAdministracaoDtoNull();
        public override string Posologia => string.Empty;
        public override string Observacao => string.Empty;
    }
}
