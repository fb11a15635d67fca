/*
 * Sets up the sequences module by passing ModuloBase the Prism region manager, the
 * ModuloSequenciaMovimentacaoRegion constant, the type name of SequenciaMovimentacaoListaView and
 * a new ResolucaoBase; the class adds nothing of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.SequenciasMovimentacoes.Views;
using Prism.Regions;

namespace Otus.Modulo.SequenciasMovimentacoes.ViewModels
{
    public class SequenciasMovimentacoesViewModel:ModuloBase
    {
        public SequenciasMovimentacoesViewModel(IRegionManager regionManager)
        :base(regionManager, Regioes.ModuloSequenciaMovimentacaoRegion, typeof(SequenciaMovimentacaoListaView).Name, new ResolucaoBase())
        {
        }
    }
}
