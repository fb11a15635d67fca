/*
 * Form for one operation nature, holding a single tab whose view model wraps the same DTO
 * instance, so edits made in the tab reach the DTO the form holds.
 */
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.NaturezasOperacao
{
    public class NaturezaOperacaoFormulario : FormularioEntity<NaturezaOperacaoDto>
    {
        #region Construtores

        public NaturezaOperacaoFormulario(NaturezaOperacaoDto dto)
            : base(dto)
        {
            base.AdicionarProjetarAbas(new IAbaViewModelBase[] { new NaturezaOperacaoAbaViewModel(new NaturezaOperacaoViewModel(dto)) });
        }

        #endregion
    }
}
