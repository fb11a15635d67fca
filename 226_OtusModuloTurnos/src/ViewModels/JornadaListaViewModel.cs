/*
 * Lists workdays for selection, built on the shared selection-list base that receives the user
 * session, and adds an injected active-records filter to its search options.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.Turnos.ViewModels
{
    public class JornadaListaViewModel : ListaSelecaoBase<JornadaDto, JornadaViewModel, Jornada>
    {
        private readonly IWService _service;

        public JornadaListaViewModel(IWService service, ISessao sessao, IEntityAtivos<JornadaDto, IJornadaModuleService> ativos)
            : base(sessao)
        {
            // The injected filter object is cast with `as` to the option base type before it is
            // added to the search panel.
            Pesquisa.AdicionarOpcao(ativos as OpcaoBase);

            _service = service;
        }
    }
}
