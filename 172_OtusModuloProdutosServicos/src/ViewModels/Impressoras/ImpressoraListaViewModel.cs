/*
 * The printer list screen, built on ListaEntity. The constructor passes the session, the active
 * and inactive item sources, and the names of the add and update views. Those names are taken from
 * the view types themselves, so renaming a view class keeps these navigation keys in step.
 */
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.ProdutosServicos.Views.Impressoras;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Impressoras
{
    public class ImpressoraListaViewModel : ListaEntity<ImpressoraDto, ImpressoraViewModel, IImpressoraModuleService, Impressora>
    {
        public ImpressoraListaViewModel(ISessao sessao,
                                        IEntityAtivos<ImpressoraDto, IImpressoraModuleService> ativos,
                                        IEntityInativos<ImpressoraDto, IImpressoraModuleService> inativos)
            : base(sessao, typeof(ImpressoraFichaAdicionarView).Name, typeof(ImpressoraFichaAtualizarView).Name, ativos, inativos)
        {

        }
    }
}
