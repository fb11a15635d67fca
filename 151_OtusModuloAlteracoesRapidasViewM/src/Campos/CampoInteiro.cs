/*
 * Represents one integer field known by Codigo and Descricao, with Valor kept through GetProperty
 * and SetProperty; each ObterDto call builds a fresh CampoInteiroDto with the code cast to
 * OpcaoCampoAlteracaoRapida, so later edits to Valor do not reach a DTO already returned.
 */
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos
{
    public class CampoInteiro : CampoViewModel
    {
        public CampoInteiro(int codigo, string descricao) : base(codigo, descricao)
        {
        }

        public int Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public override CampoDto ObterDto()
        {
            var dto = new CampoInteiroDto();
            dto.Campo = (OpcaoCampoAlteracaoRapida)Codigo;
            dto.Valor = Valor;

            return dto;
        }
    }
}
