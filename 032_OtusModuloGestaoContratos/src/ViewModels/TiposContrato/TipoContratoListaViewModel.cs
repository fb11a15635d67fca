/*
 * List screen view model that plugs the TipoContrato types into
 * ListaEntityAdicionarAtivarDesativar, forwarding the service, the session and the sources of
 * active and inactive records.
 */
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Commons;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.GestaoContratos.Views.TiposContrato;

namespace Otus.Modulo.GestaoContratos.ViewModels.TiposContrato
{
    public class TipoContratoListaViewModel : ListaEntityAdicionarAtivarDesativar<TipoContratoDto, TipoContratoViewModel, ITipoContratoModuleService, TipoContrato>
    {
        /// <summary>
        /// The add screen is identified by the class name of TipoContratoFichaAdicionarView, so
        /// renaming that view changes the string given to the base; ativos and inativos are passed
        /// on unchanged.
        /// </summary>
        public TipoContratoListaViewModel(IWService service, ISessao sessao, IEntityAtivos<TipoContratoDto, ITipoContratoModuleService> ativos, IEntityInativos<TipoContratoDto, ITipoContratoModuleService> inativos)
            : base(service, sessao, typeof(TipoContratoFichaAdicionarView).Name, ativos, inativos)
        {
        }
    }
}
