/*
 * List-screen view model for the records. It closes ListaEntity over the DTO, its view model, the
 * service contract and the Module PropriedadeRural type, then passes on the session, the active
 * and inactive sources, and the add and update view names.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Otus.Modulo.PropriedadesRurais.Views;
using MelriRa.Application.Main.Dto.Cadastros.PropriedadesRurais;

namespace Otus.Modulo.PropriedadesRurais.ViewModels
{
    /// <summary>
    /// The last type argument is fully qualified because this namespace also has a class named
    /// PropriedadeRural, which is the Prism module.
    /// </summary>
    public class PropriedadeRuralListaViewModel : ListaEntity<PropriedadeRuralDto, PropriedadeRuralViewModel, IPropriedadeRuralModuleService, MelriRa.Infrastructure.Crosscutting.Module.PropriedadeRural>
    {
        /// <summary>
        /// The view names come from typeof(...).Name, so they match the names under which
        /// Initialize registers those views.
        /// </summary>
        public PropriedadeRuralListaViewModel(ISessao sessao, IEntityAtivos<PropriedadeRuralDto, IPropriedadeRuralModuleService> ativos,
                                              IEntityInativos<PropriedadeRuralDto, IPropriedadeRuralModuleService> inativos)
            : base(sessao, typeof(PropriedadeRuralFichaAdicionarView).Name, typeof(PropriedadeRuralFichaAtualizarView).Name, ativos, inativos)
        {
        }
    }
}
