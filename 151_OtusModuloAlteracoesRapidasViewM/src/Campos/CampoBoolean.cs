/*
 * Represents one boolean field, known by an integer Codigo and a Descricao, whose Valor is kept
 * through GetProperty and SetProperty; ObterDto copies the code, cast to
 * OpcaoCampoAlteracaoRapida, and the value into a new CampoBooleanDto.
 */
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos
{
    public class CampoBoolean : CampoViewModel
    {
        public CampoBoolean(int codigo, string descricao) : base(codigo, descricao)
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
