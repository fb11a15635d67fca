/*
 * List screen for IPI taxation records. It wires the session, the active and inactive entity
 * sources, and the names of the add and update form views into ListaEntity.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.TributacoesFederais.Views.Ipi;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class TributacaoIpiListaViewModel : ListaEntity<TributacaoIpiDto, TributacaoIpiViewModel, ITributacaoIPIModuleService, TributacaoIPI>
    {
        /// <summary>
        /// The view names come from typeof(...).Name, so renaming those view classes changes the
        /// keys passed here.
        /// </summary>
        public TributacaoIpiListaViewModel(ISessao sessao, IEntityAtivos<TributacaoIpiDto, ITributacaoIPIModuleService> ativos, IEntityInativos<TributacaoIpiDto, ITributacaoIPIModuleService> inativos) 
            : base(sessao, typeof(TributacaoIpiFichaAdicionarView).Name, typeof(TributacaoIpiFichaAtualizarView).Name, ativos, inativos)
        {
        }
    }
}
