/*
 * A filter for products and services: its parameter opens "ProdutoServicoListaView" and passes
 * every selected ProdutoServicoEmpresaDto to the callback, whatever kind of item it is.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Filtros
{
    public class FiltroProdutoServicoViewModel : ProdutoServico, IFiltroViewModel
    {
        private readonly Action<IEnumerable<ProdutoServicoEmpresaDto>> _resultado;

        public FiltroProdutoServicoViewModel(Action<IEnumerable<ProdutoServicoEmpresaDto>> resultado)
        {
            _resultado = resultado;
        }

        public string DescricaoPlural
        {
            get { return "Produtos/Serviços"; }
        }

        public ISelecaoCommandParameter Parametro
        {
            get
            {
                // This opens the same view as FiltroProdutoViewModel, but nothing is removed from
                // the selection before _resultado receives it.
                return new SelecaoCommandParameter<IEnumerable<ProdutoServicoEmpresaDto>>("ProdutoServicoListaView", o => _resultado(o), true);
            }
        }
    }
}
