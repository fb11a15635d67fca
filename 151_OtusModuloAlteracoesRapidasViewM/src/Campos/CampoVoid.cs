/*
 * Holds a bool Valor like CampoBoolean but under its own type; ObterDto also emits a
 * CampoBooleanDto with the code cast to OpcaoCampoAlteracaoRapida, so a consumer of the DTO sees
 * no difference between the two field kinds.
 */
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos
{
    public class CampoVoid : CampoViewModel
    {
        public CampoVoid(int codigo, string descricao) : base(codigo, descricao)
        {
        }

        public bool Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public override CampoDto ObterDto()
        {
            var dto = new CampoBooleanDto();
            dto.Campo = (OpcaoCampoAlteracaoRapida)Codigo;
            dto.Valor = Valor;

            return dto;
        }
    }
}
