/*
 * Form for fuel purchase entry over a tank list. Its constructor wraps a new
 * CompraCombustivelViewModel, built on the same dto enumeration, in the main tab and registers it
 * through AdicionarProjetarAbas.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Collections.Generic;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class CompraCombustivelFormulario : FormularioEntity<IEnumerable<TanqueCombustivelDto>>
    {
        public CompraCombustivelFormulario(IEnumerable<TanqueCombustivelDto> dto) : base(dto)
        {
            AdicionarProjetarAbas(new CompraCombustivelAbaViewModel(new CompraCombustivelViewModel(dto)));
        }
    }
}
