/*
 * List screen for federal tax records, built on ListaEntity with separate sources for active and
 * inactive entries.
 */
namespace Otus.Modulo.TributacoesFederais.ViewModels
{
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Module;

    using Otus.Infraestrutura.ViewModels;
    using Otus.Infraestrutura.ViewModels.Options;
    using Otus.Modulo.TributacoesFederais.Views;
    using Otus.Infraestrutura.Interfaces;

    public class TributacaoFederalListaViewModel : ListaEntity<TributacaoFederalDto, TributacaoFederalViewModel, ITributacaoFederalModuleService, TributacaoFederal>
    {
        /// <summary>
        /// The add and update form names come from typeof(...).Name, the same names
        /// RegisterTypeForNavigation uses in TributacaoFederalModulo, so renaming a view class
        /// keeps both in step.
        /// </summary>
        public TributacaoFederalListaViewModel(ISessao sessao, IEntityAtivos<TributacaoFederalDto, ITributacaoFederalModuleService> ativos, IEntityInativos<TributacaoFederalDto, ITributacaoFederalModuleService> inativos)
            : base(sessao, typeof(TributacaoFederalFichaAdicionarView).Name, typeof(TributacaoFederalFichaAtualizarView).Name, ativos, inativos)
        {

        }
    }
}
