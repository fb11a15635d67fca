/*
 * Specializes FichaAdicionarComConfirmacao for MaterialAroDto, edited through MaterialAroViewModel
 * and served by IMaterialAroModuleService; it adds no behaviour and only forwards the injected
 * IWService to the base constructor.
 */
using MelriRa.Application.Main.Dto.Cadastros.MateriaisAro;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.MateriaisAro
{
    public class MaterialAroFichaAdicionarViewModel : FichaAdicionarComConfirmacao<MaterialAroDto, MaterialAroViewModel, IMaterialAroModuleService>
    {
        #region Construtores
        public MaterialAroFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
        #endregion
    }
}
