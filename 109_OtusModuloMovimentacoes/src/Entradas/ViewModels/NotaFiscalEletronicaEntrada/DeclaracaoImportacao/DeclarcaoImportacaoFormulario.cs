/*
 * Form with a single tab for a set of import declarations; the tab's view model gets the same
 * declarations plus the movement they may be copied from.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalEletronicaEntrada.DeclaracaoImportacao
{
    public class DeclarcaoImportacaoFormulario : FormularioEntity<IEnumerable<DeclaracaoImportacaoDto>>
    {
        public DeclarcaoImportacaoFormulario(IEnumerable<DeclaracaoImportacaoDto> dto, MovimentacaoDto movimentacao)
            : base(dto)
        {
            AdicionarProjetarAbas(new DeclaracaoImportacaoAbaViewModel(new DeclaracaoImportacaoViewModel(dto, movimentacao)));
        }
    }
}
