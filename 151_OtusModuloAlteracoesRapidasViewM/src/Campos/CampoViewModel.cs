/*
 * Common base for the quick-change fields. It holds an integer Codigo, which subclasses cast to
 * OpcaoCampoAlteracaoRapida when building their DTO, a display Descricao and an Obrigatorio flag,
 * and it declares the abstract ObterDto each field implements.
 */
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos
{
    public abstract class CampoViewModel : ViewModelValidationBase
    {
        public abstract CampoDto ObterDto();

        protected CampoViewModel(int codigo, string descricao)
        {
            Codigo = codigo;
            Descricao = descricao;
        }

        public int Codigo { get; protected set; }
        public string Descricao { get; protected set; }

        public bool Obrigatorio
        {
            get { return GetProperty(() => Obrigatorio); }
            set { SetProperty(() => Obrigatorio, value); }
        }
    }
}
