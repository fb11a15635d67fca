/*
 * Presents a GerarInventarioSngpcViewModel as a single tab. It passes the captions "Gerar
 * inventário" and "Gerar inventário SNGPC" and the inner view model to AbaViewModelBase, with no
 * other logic.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Enderecos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Vendas.AuxiliaresMovimentacao;
using MelriRa.Application.Main.Dto.Vendas.Pedidos;
using MelriRa.Application.Main.Dto.Vendas.Tabelas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Modulos.Movimentacao.ViewModels;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;

namespace Otus.Modulo.Sngpcs.ViewModels
{
    public class GerarInventarioSngpcAbaViewModel : AbaViewModelBase
    {
        #region Constructors

        /// <summary>
        /// GerarInventarioSngpcFormulario supplies a view model built over the DTO that the form
        /// receives.
        /// </summary>
        public GerarInventarioSngpcAbaViewModel(GerarInventarioSngpcViewModel viewModel)
            : base("Gerar inventário", "Gerar inventário SNGPC", viewModel)
        {
        }
        #endregion
    }
}
