/*
 * Lists ObservacaoDadoAdicional records for selection. It gives the base list the session, the
 * service, the active and inactive sources, and the names of the add and update views.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Infraestrutura.Views.ObservacoesDadosAdicionais;

namespace Otus.Infraestrutura.ViewModels.ObservacoesDadosAdicionais
{
    public class ObservacaoDadoAdicionalListaViewModel : ListaSelecaoReferencia<ObservacaoDadoAdicionalDto,
        ObservacaoDadoAdicionalViewModel, IObservacaoDadoAdicionalModuleService, ObservacaoDadoAdicional>
    {
        public ObservacaoDadoAdicionalListaViewModel(IWService service, ISessao sessao,
            IEntityAtivos<ObservacaoDadoAdicionalDto, IObservacaoDadoAdicionalModuleService> ativos,
            IEntityInativos<ObservacaoDadoAdicionalDto, IObservacaoDadoAdicionalModuleService> inativos)
            : base(sessao, typeof(ObservacaoDadoAdicionalFichaAdicionarView).Name, typeof(ObservacaoDadoAdicionalFichaAtualizarView).Name, service, ativos, inativos)
        { }

        /// <summary>
        /// Editing is allowed only when the item list exists and its current selection is valid.
        /// </summary>
        public override bool PodeEditar()
        {
            return Itens.IsNotNull() && Itens.SelecionadoValido;
        }
    }
}
