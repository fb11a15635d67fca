/*
 * Presents a GerarArquivoSngpcViewModel as a tab. The constructor hands AbaViewModelBase the short
 * caption "Gerar arquivo", the longer caption "Gerar arquivo SNGPC" and the inner view model, and
 * the class adds no behaviour of its own.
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
using MelriRa.Infrastructure.Crosscutting.ViewModels;

namespace Otus.Modulo.Sngpcs.ViewModels
{
    public class GerarArquivoSngpcAbaViewModel : AbaViewModelBase
    {
        #region Constructors

        /// <summary>
        /// GerarArquivoSngpcFormulario passes in a view model built over the DTO that the form
        /// itself receives.
        /// </summary>
        public GerarArquivoSngpcAbaViewModel(GerarArquivoSngpcViewModel viewModel)
            : base("Gerar arquivo", "Gerar arquivo SNGPC", viewModel)
        {
        }
        #endregion
    }
}
