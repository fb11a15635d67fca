/*
 * List screen for monthly goals. It passes the session, the active and inactive sources, and the
 * add and update view names, taken from the view type names, to ListaEntity.
 */
using MelriRa.Application.Main.Dto.Cadastros.Metas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Pessoas.Views.Metas;

namespace Otus.Modulo.Pessoas.ViewModels.Metas
{
    public class MetaListaViewModel : ListaEntity<MetaDto, MetaViewModel, IMetaModuleService, Meta>
    {
        public MetaListaViewModel(ISessao sessao, IEntityAtivos<MetaDto, IMetaModuleService> ativos, IEntityInativos<MetaDto, IMetaModuleService> inativos)
            : base(sessao, typeof(MetaFichaAdicionarView).Name, typeof(MetaFichaAtualizarView).Name, ativos, inativos)
        {

        }

        /// <summary>
        /// Editing is allowed only when the item collection exists and its selection is valid.
        /// Because the null check comes first, a missing collection returns false instead of
        /// throwing.
        /// </summary>
        public override bool PodeEditar()
        {
            return Itens != null && 
                Itens.SelecionadoValido;
        }
    }
}
