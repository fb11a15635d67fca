/*
 * Ficha with a callback, typed for a tank list and CompraCombustivelViewModel; it adds no members
 * of its own.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class CompraCombustivelFichaViewModel : FichaBaseCallBack<IEnumerable<TanqueCombustivelDto>, CompraCombustivelViewModel>
    {
    }
}
