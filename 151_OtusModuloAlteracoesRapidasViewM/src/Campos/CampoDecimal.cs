/*
 * Represents one decimal field known by an integer Codigo and a Descricao, with Valor kept through
 * GetProperty and SetProperty; ObterDto returns a new CampoDecimalDto holding the code cast to
 * OpcaoCampoAlteracaoRapida and the value, and the cast is unchecked, so a code with no enum
 * member passes through as is.
 */
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos
{
    public class CampoDecimal : CampoViewModel
    {
        public CampoDecimal(int codigo, string descricao) : base(codigo, descricao)
        {
        }
        
        public decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public override CampoDto ObterDto()
        {
            var dto = new CampoDecimalDto();
            dto.Campo = (OpcaoCampoAlteracaoRapida)Codigo;
            dto.Valor = Valor;

            return dto;
        }
    }
}
