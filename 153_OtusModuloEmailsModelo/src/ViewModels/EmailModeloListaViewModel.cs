/*
 * List view model for e-mail templates. It takes the session and the active and inactive record
 * sources, names the add and update views as its navigation targets, and sets paging.
 */
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.EmailsModelo.Views;

namespace Otus.Modulo.EmailsModelo.ViewModels
{

    public class EmailModeloListaViewModel : ListaEntity<EmailModeloDto, EmailModeloViewModel, IEmailModeloModuleService, EmailModelo>
    {
        /// <summary>
        /// The view types' Name values match the names that RegisterTypeForNavigation uses in
        /// EmailModeloModulo, so renaming a view class keeps them in step.
        /// </summary>
        public EmailModeloListaViewModel(ISessao sessao, IEntityAtivos<EmailModeloDto, IEmailModeloModuleService> ativos, IEntityInativos<EmailModeloDto, IEmailModeloModuleService> inativos) : base(sessao, typeof(EmailModeloFichaAdicionarView).Name, typeof(EmailModeloFichaAtualizarView).Name, ativos, inativos)
        {
            // Pesquisa is converted with To to the paging search type before the page size is set
            // to 30 records.
            Pesquisa.To<PesquisaPaginacao>().SetarRegistrosPorPagina(30);
        }
    }
}
