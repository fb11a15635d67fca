/*
 * The add-record form for a TributacaoIbsCbsDto, edited through TributacaoIbsCbsViewModel and
 * typed on ITributacaoIbsCbsModuleService. The given IWService goes to the base, which holds all
 * the logic.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.Senhas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;


namespace Otus.Modulo.TributacoesIbsCbs.ViewModels
{
    public class TributacaoIbsCbsFichaAdicionarViewModel : FichaBaseAdicionar<TributacaoIbsCbsDto, TributacaoIbsCbsViewModel, ITributacaoIbsCbsModuleService>
    {
        public TributacaoIbsCbsFichaAdicionarViewModel(IWService service)
            : base(service)
        {

        }
    }
}
