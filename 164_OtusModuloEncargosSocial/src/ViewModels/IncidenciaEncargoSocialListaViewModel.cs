/*
 * List of incidências, with separate sources for active and inactive records. It gives the base
 * the names of the add and update views, which match the names EncargoSocialModulo registers for
 * navigation. The encargo social search command opens this list's view by the same type-name
 * string.
 */
using MelriRa.Application.Main.Dto.Industrias.IncidenciasEncargoSocial;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.EncargosSocial.Views;

namespace Otus.Modulo.EncargosSocial.ViewModels
{
    public class IncidenciaEncargoSocialListaViewModel : ListaEntity<IncidenciaEncargoSocialDto, IncidenciaEncargoSocialViewModel, IIncidenciaEncargoSocialModuleService, EncargoSocial>
    {
        #region Public Constructors

        public IncidenciaEncargoSocialListaViewModel(ISessao sessao, IEntityAtivos<IncidenciaEncargoSocialDto, IIncidenciaEncargoSocialModuleService> ativos, IEntityInativos<IncidenciaEncargoSocialDto, IIncidenciaEncargoSocialModuleService> inativos)
            : base(sessao, nameof(IncidenciaEncargoSocialFichaAdicionarView), nameof(IncidenciaEncargoSocialFichaAtualizarView), ativos, inativos)
        {
        }

        #endregion Public Constructors
    }
}
