/*
 * Ties FolhaDto, FolhaViewModel and ILivroMovimentacaoCombustivelModuleService into the generic
 * form base, passing it the service wrapper; all behaviour comes from that base.
 */
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class FolhaFichaViewModel : FichaBaseAtualizar<FolhaDto, FolhaViewModel, ILivroMovimentacaoCombustivelModuleService>
    {
        public FolhaFichaViewModel(IWService service) : base(service)
        {
        }
    }
}
