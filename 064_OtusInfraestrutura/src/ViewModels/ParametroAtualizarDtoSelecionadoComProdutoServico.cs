/*
 * Empty custom parameter whose instances carry no values, only their type.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public class ParametroAtualizarDtoSelecionadoComProdutoServico : IParametroPersonalizado
    {
    }
}
