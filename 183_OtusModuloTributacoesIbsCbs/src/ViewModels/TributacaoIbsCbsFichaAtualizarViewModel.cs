/*
 * The update-record form for an existing TributacaoIbsCbsDto. It is the counterpart of the add
 * form, with the same view model and service contract, and the injected IWService goes to the
 * FichaBaseAtualizar base.
 */
namespace Otus.Modulo.TributacoesIbsCbs.ViewModels
{
    using System.ComponentModel.DataAnnotations;

    using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
    using MelriRa.Application.Main.Dto.Cadastros.Senhas;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;

    using Otus.Infraestrutura.ViewModels;

    public class TributacaoIbsCbsFichaAtualizarViewModel : FichaBaseAtualizar<TributacaoIbsCbsDto, TributacaoIbsCbsViewModel, ITributacaoIbsCbsModuleService>
    {
        public TributacaoIbsCbsFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
