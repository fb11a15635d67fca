/*
 * Posologia list with selection, built on ListaSelecaoReferencia. The constructor passes the
 * session, the add and update view names read via typeof, the service, and the active and inactive
 * sources packed into one IEntityBase array.
 */
using MelriRa.Application.Main.Dto.Cadastros.Posologia;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Animais.Views.Posologia;

namespace Otus.Modulo.Animais.ViewModels.Posologia
{
    /// <summary>
    /// The last type argument is fully qualified because, inside this namespace, the bare name
    /// Posologia resolves to the namespace.
    /// </summary>
    public class PosologiaListaViewModel : ListaSelecaoReferencia<PosologiaDto, PosologiaViewModel, IPosologiaModuleService, MelriRa.Infrastructure.Crosscutting.Module.Posologia>
    {
        public PosologiaListaViewModel(
            IWService service,
            ISessao sessao,
            IEntityAtivos<PosologiaDto, IPosologiaModuleService> ativos,
            IEntityInativos<PosologiaDto, IPosologiaModuleService> inativos)
            : base(
                sessao,
                typeof(PosologiaFichaAdicionarView).Name,
                typeof(PosologiaFichaAtualizarView).Name,
                service,
                new IEntityBase<PosologiaDto, IPosologiaModuleService>[] { ativos, inativos })
        {

        }

        public override bool PodeEditar()
        {
            // Itens is checked for null first; && then stops, so SelecionadoValido is never read
            // on a null list.
            return Itens != null && Itens.SelecionadoValido;
        }
    }
}
