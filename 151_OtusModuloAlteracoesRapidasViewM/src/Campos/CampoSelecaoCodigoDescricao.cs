/*
 * Base field whose value is a single CodigoDescricaoDto picked elsewhere and held in
 * ObjetoSelecionado. Subclasses provide CommandParameter for that selection. RemoverCommand sets
 * the selection back to null and is enabled only while one exists. ObterDto maps the selection, or
 * its absence, to a CampoCodigoDescricaoDto.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos
{
    public abstract class CampoSelecaoCodigoDescricao : CampoViewModel
    {
        public ICommand RemoverCommand { get; set; }
        public abstract ISelecaoCommandParameter CommandParameter { get; }

        protected CampoSelecaoCodigoDescricao(int codigo, string descricao)
         : base(codigo, descricao)
        {
            // Remover and PodeRemover are private here, so subclasses cannot override how clearing
            // works.
            RemoverCommand = new DelegateCommand(Remover, PodeRemover);
        }

        private bool PodeRemover()
        {
            return HelperObject.IsNotNull(ObjetoSelecionado);
        }

        private void Remover()
        {
            ObjetoSelecionado = null;
        }

        public CodigoDescricaoDto ObjetoSelecionado
        {
            get { return GetProperty(() => ObjetoSelecionado); }
            set { SetProperty(() => ObjetoSelecionado, value); }
        }

        public override CampoDto ObterDto()
        {
            // With no selection, the DTO gets Codigo -1 and Descricao is left unset. With a
            // selection, it gets the item's code and its description passed through
            // HelperString.ToStringEmptyWhenNull.
            if (!HelperObject.IsNotNull(ObjetoSelecionado))
            {
                return new CampoCodigoDescricaoDto { Campo = (OpcaoCampoAlteracaoRapida)Codigo, Codigo = -1 };
            }
            else
            {
                return new CampoCodigoDescricaoDto
                {
                    Campo = (OpcaoCampoAlteracaoRapida)Codigo,
                    Codigo = ObjetoSelecionado.Codigo,
                    Descricao = HelperString.ToStringEmptyWhenNull(ObjetoSelecionado.Descricao)
                };
            }
        }
    }
}
