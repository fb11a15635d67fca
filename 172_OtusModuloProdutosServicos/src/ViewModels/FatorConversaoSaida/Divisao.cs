/*
 * Divisao is an Opcao that only passes the label "Divide" and false to the base constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.FatorConversaoSaida
{
	public class Divisao : Opcao
    {
        public Divisao() : base("Divide", false)
        { }
    }
}
