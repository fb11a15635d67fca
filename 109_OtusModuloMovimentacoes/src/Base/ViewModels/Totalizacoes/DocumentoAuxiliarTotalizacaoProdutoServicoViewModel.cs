using System;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.POCO;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Abstracts;
using System.Linq;
using System.Windows;
namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes
{
    ///<summary>
    /// Classe <see cref="DocumentoAuxiliarTotalizacaoProdutoServicoViewModel" />.
    ///</summary>
    public class DocumentoAuxiliarTotalizacaoProdutoServicoViewModel : DocumentoAuxiliarTotalizacaoProdutoViewModel
    {
        ///<summary>
        /// Construtor classe <see cref="DocumentoAuxiliarTotalizacaoProdutoServicoViewModel" />.
        ///</summary>
        public DocumentoAuxiliarTotalizacaoProdutoServicoViewModel(MovimentacaoDto dto, Action obterMovimentacaoCalculada, System.Func<CustosDto> obterCustos, System.Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto) : base(dto, obterMovimentacaoCalculada, obterCustos, permitirVenderAcimaDoLimiteDeDesconto)
        {
        }

        ///<summary>
        /// Método responsável por retornar / definir o valor para propriedade <see cref="DocumentoAuxiliarTotalizacaoProdutoServicoViewModel.TotalServicos"/>.
        ///</summary>
        public decimal TotalServicos
        {
            get { return GetProperty(() => TotalServicos); }
            set { SetProperty(() => TotalServicos, value); }
        }
        ///<summary>
        /// Método responsável por retornar / definir o valor para propriedade <see cref="DocumentoAuxiliarTotalizacaoProdutoServicoViewModel.TotalBaseCalculoIss"/>.
        ///</summary>
        public decimal TotalBaseCalculoIss
        {
            get { return GetProperty(() => TotalBaseCalculoIss); }
            set { SetProperty(() => TotalBaseCalculoIss, value); }
        }
        ///<summary>
        /// Método responsável por retornar / definir o valor para propriedade <see cref="DocumentoAuxiliarTotalizacaoProdutoServicoViewModel.TotalIss"/>.
        ///</summary>
        public decimal TotalIss
        {
            get { return GetProperty(() => TotalIss); }
            set { SetProperty(() => TotalIss, value); }
        }

        /// <summary>
        /// Propriedade referente ao total de IBS CBS de serviço da movimentação.
        /// </summary>
        public decimal TotalIbsCbsServico
        {
            get { return GetProperty(() => TotalIbsCbsServico); }
            set { SetProperty(() => TotalIbsCbsServico, value); }
        }

        /// <summary>
        /// Propriedade referente ao total de base de calculo do IBS CBS de serviço da movimentação.
        /// </summary>
        public decimal TotalBaseCalculoIbsCbsServico
        {
            get { return GetProperty(() => TotalBaseCalculoIbsCbsServico); }
            set { SetProperty(() => TotalBaseCalculoIbsCbsServico, value); }
        }

        ///<summary>
        /// Método responsável por totalizar.
        ///</summary>
        public override void Totalizar()
        {
            // The base totals run first, so every figure below is added on top of the product
            // totals rather than overwritten by them.
            base.Totalizar();
            // Only service items that are not cancelled and whose fiscal operation counts toward
            // the document total are summed; if the list holds no such item, every total below
            // becomes zero.
            var itens = Dto.Itens.Where(x => x.ProdutoServico.Servico.IsNot<ServicoDtoNull>() && !x.Cancelado && x.OperacaoFiscal.CompoeTotalNota).ToListEmptyWhenNull();
            TotalServicos = itens.Sum(x => x.TotalBruto);
            TotalBaseCalculoIss = itens.Sum(x => x.Iss.ValorBaseCalculo);
            TotalIss = itens.Sum(x => x.Iss.Valor);
            // The tax reform total for services is taken whole from each item, while products sum
            // IBS, municipal IBS and CBS separately.
            TotalIbsCbsServico = itens.Sum(x => x.PercentualReformaTributaria.TotalIbsCbs);
            TotalBaseCalculoIbsCbsServico = itens.Sum(x => x.PercentualReformaTributaria.ValorBaseCalculo);
        }

        ///<summary>
        /// Método responsável por projetar os dados vindo da <see cref="MovimentacaoDto" /> para ViewModel.
        ///</summary>
        public override void ProjectedAsViewModel()
        {
            // The base projection shows the ICMS exemption total, so it has to run before the line
            // that hides it again for this document.
            base.ProjectedAsViewModel();
            TotalServicos = Dto.TotalServicos;
            TotalBaseCalculoIss = Dto.TotalBaseCalculoIss;
            TotalIss = Dto.TotalIss;
            // This document hides the exempted ICMS total even though the product base still
            // computes it and writes it back.
            MostrarTotalIcmsDesonerado = Visibility.Collapsed;
        }

        ///<summary>
        /// Método responsável por atualizar os dados dos totalizadores da movimentação.
        ///</summary>
        ///<typeparam name="T">Qualquer tipo de documento: <see cref="OrcamentoVendaDto" /> / <see cref="PedidoVendaDto" /> / <see cref="VendaDto"/> </typeparam>
        public override void AtualizarDto<T>(ref T dto)
        {
            var model = dto as MovimentacaoDto;
            // A document that is not a MovimentacaoDto is left untouched, and the base totals are
            // not written either.
            if (model.IsNull())
            {
                return;
            }
            model.TotalServicos = TotalServicos;
            model.TotalBaseCalculoIss = TotalBaseCalculoIss;
            model.TotalIss = TotalIss;
            // The service totals go onto the model first, then the base writes the product totals;
            // the IBS CBS service totals are only shown and never written back.
            base.AtualizarDto(ref model);
        }
    }
}
