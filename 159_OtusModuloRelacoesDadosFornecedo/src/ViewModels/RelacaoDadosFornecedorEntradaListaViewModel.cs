/*
 * List screen for supplier-to-entry data relations. It takes the session and the active and
 * inactive entity sources, and passes the type names of the add and update views as navigation
 * targets. Those names match the keys the module registered with RegisterTypeForNavigation, so
 * renaming a view class changes both sides together.
 */
using MelriRa.Application.Main.Dto.Entradas.RelacoesDadosFornecedorEntrada;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.RelacoesDadosFornecedorEntrada.Views;

namespace Otus.Modulo.RelacoesDadosFornecedorEntrada.ViewModels
{
    public class RelacaoDadosFornecedorEntradaListaViewModel : ListaEntity<RelacaoDadosFornecedorEntradaDto, RelacaoDadosFornecedorEntradaViewModel, IRelacaoDadosFornecedorEntradaModuleService, RelacaoDadosFornecedorEntrada>
    {
        public RelacaoDadosFornecedorEntradaListaViewModel(ISessao sessao, IEntityAtivos<RelacaoDadosFornecedorEntradaDto, IRelacaoDadosFornecedorEntradaModuleService> ativos, IEntityInativos<RelacaoDadosFornecedorEntradaDto, IRelacaoDadosFornecedorEntradaModuleService> inativos)
            : base(sessao, typeof(RelacaoDadosFornecedorEntradaFichaAdicionarView).Name, typeof(RelacaoDadosFornecedorEntradaFichaAtualizarView).Name, ativos, inativos)
        {
        }
    }
}
