/*
 * Stock type for normal stock. It opens no dialog because ObterCommandParameter returns null, and
 * both its title and description are empty strings.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dfe.Entities;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.EcfPaf.Entities;

namespace Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque
{
    public class TipoEstoqueNormalViewModel : TipoEstoqueBaseViewModel
    {
        public TipoEstoqueNormalViewModel(EstoqueDto estoqueDto) : base(estoqueDto)
        {
        }

        public override ISelecaoCommandParameter ObterCommandParameter()
        {
            // Callers receive null here rather than a parameter, so anything that uses it must
            // check for null first.
            return null;
        }

        public override string Descricao => string.Empty;

        public override string Titulo => string.Empty;
    }
}
