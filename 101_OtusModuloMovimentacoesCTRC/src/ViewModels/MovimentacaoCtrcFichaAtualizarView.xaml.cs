/*
 * Update form for a CTRC movement. All of its behaviour comes from FichaBaseAtualizar, closed over
 * the movement DTO, its view model and the module service contract.
 */
using System.Diagnostics.CodeAnalysis;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.MovimentacoesCTRC.ViewModels
{
    public class MovimentacaoCtrcFichaAtualizarViewModel :
        FichaBaseAtualizar<MovimentacaoCtrcDto, MovimentacaoCtrcViewModel, IMovimentacaoCtrcModuleService>
    {
        public MovimentacaoCtrcFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
