/*
 * Lists message templates, with separate sources for active and inactive records. It opens the add
 * and edit screens by navigation name, and each page shows thirty records.
 */
#region Usings
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.MensagensWhatsappModelo.Views;
#endregion
namespace Otus.Modulo.MensagensWhatsappModelo.ViewModels
{
    public class MensagemWhatsappModeloListaViewModel : ListaEntity<MensagemWhatsappModeloDto, MensagemWhatsappViewModel, IMensagemWhatsappModeloModuleService, MensagemWhatsappModelo>
    {
        /// <summary>
        /// The nameof strings must match the keys registered in the module's Initialize, or
        /// navigating to the add or edit screen finds no view.
        /// </summary>
        public MensagemWhatsappModeloListaViewModel(ISessao sessao, IEntityAtivos<MensagemWhatsappModeloDto, IMensagemWhatsappModeloModuleService> ativos, IEntityInativos<MensagemWhatsappModeloDto, IMensagemWhatsappModeloModuleService> inativos) : 
            base(sessao, nameof(MensagemWhatsappModeloFichaAdicionarView), nameof(MensagemWhatsappModeloFichaAtualizarView), ativos, inativos)
        {
            // Pesquisa is converted to the paginated search type so that the page size can be set
            // to 30 rows.
            Pesquisa.To<PesquisaPaginacao>().SetarRegistrosPorPagina(30);
        }
    }
}
