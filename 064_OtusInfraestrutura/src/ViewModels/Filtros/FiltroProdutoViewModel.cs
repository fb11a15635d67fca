/*
 * A products-only filter. It opens the shared "ProdutoServicoListaView", removes every selected
 * record whose ProdutoEmpresa fails IsExactlyObject<ProdutoEmpresaDto>(), and shows a notice when
 * anything is dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Filtros
{
    public class FiltroProdutoViewModel : ProdutoFiltro, IFiltroViewModel
    {
        private readonly Action<IEnumerable<ProdutoServicoEmpresaDto>> _resultado;

        public FiltroProdutoViewModel(Action<IEnumerable<ProdutoServicoEmpresaDto>> resultado)
        {
            _resultado = resultado;
        }

        public string DescricaoPlural
        {
            get { return "Produtos"; }
        }

        public ISelecaoCommandParameter Parametro
        {
            get
            {
                return new SelecaoCommandParameter<IEnumerable<ProdutoServicoEmpresaDto>>("ProdutoServicoListaView",
                    o =>
                    {
                        // Example: 3 records are selected and 1 of them fails the check, so the
                        // notice appears and 2 records are passed on. An empty selection satisfies
                        // All, so no notice is shown and an empty sequence is passed.
                        if (!o.All(x => x.ProdutoEmpresa.IsExactlyObject<ProdutoEmpresaDto>()))
                            DialogoFactory.MostrarDialogoConfirma("Apenas registros do tipo 'Produto' serão importados.", false, HorizontalAlignment.Center);

                        // Where is lazy, so the check runs again when the callback enumerates the
                        // sequence.
                        _resultado(o.Where(x => x.ProdutoEmpresa.IsExactlyObject<ProdutoEmpresaDto>()));
                    }, true);
            }
        }
    }
}
