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
    /// Classe <see cref="DocumentoAuxiliarTotalizacaoProdutoViewModel" />.
    ///</summary>
    public class DocumentoAuxiliarTotalizacaoProdutoViewModel : DocumentoAuxiliarTotalizacaoViewModel
    {
        ///<summary>
        /// Construtor classe <see cref="DocumentoAuxiliarTotalizacaoProdutoViewModel" />.
        ///</summary>
        public DocumentoAuxiliarTotalizacaoProdutoViewModel(MovimentacaoDto dto, Action obterMovimentacaoCalculada, System.Func<CustosDto> obterCustos, System.Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto) : base(dto, obterMovimentacaoCalculada, obterCustos, permitirVenderAcimaDoLimiteDeDesconto)
        {
        }

        ///<summary>
        /// Método responsável por retornar / definir o valor para propriedade <see cref="DocumentoAuxiliarTotalizacaoProdutoViewModel.TotalBcIcms"/>.
        ///</summary>
        public decimal TotalBcIcms
        {
            get { return GetProperty(() => TotalBcIcms); }
            set { SetProperty(() => TotalBcIcms, value); }
        }
        ///<summary>
        /// Método responsável por retornar / definir o valor para propriedade <see cref="DocumentoAuxiliarTotalizacaoProdutoViewModel.TotalIcms"/>.
        ///</summary>
        public decimal TotalIcms
        {
            get { return GetProperty(() => TotalIcms); }
            set { SetProperty(() => TotalIcms, value); }
        }
        ///<summary>
        /// Método responsável por retornar / definir o valor para propriedade <see cref="DocumentoAuxiliarTotalizacaoProdutoViewModel.TotalBcIcmsSt"/>.
        ///</summary>
        public decimal TotalBcIcmsSt
        {
            get { return GetProperty(() => TotalBcIcmsSt); }
            set { SetProperty(() => TotalBcIcmsSt, value); }
        }
        ///<summary>
        /// Método responsável por retornar / definir o valor para propriedade <see cref="DocumentoAuxiliarTotalizacaoProdutoViewModel.TotalIcmsSt"/>.
        ///</summary>
        public decimal TotalIcmsSt
        {
            get { return GetProperty(() => TotalIcmsSt); }
            set { SetProperty(() => TotalIcmsSt, value); }
        }
        ///<summary>
        /// Método responsável por retornar / definir o valor para propriedade <see cref="DocumentoAuxiliarTotalizacaoProdutoViewModel.TotalIpi"/>.
        ///</summary>
        public decimal TotalIpi
        {
            get { return GetProperty(() => TotalIpi); }
            set { SetProperty(() => TotalIpi, value); }
        }
        ///<summary>
        /// Método responsável por retornar / definir o valor para propriedade <see cref="DocumentoAuxiliarTotalizacaoProdutoViewModel.TotalProdutos"/>.
        ///</summary>
        public decimal TotalProdutos
        {
            get { return GetProperty(() => TotalProdutos); }
            set { SetProperty(() => TotalProdutos, value); }
        }

        /// <summary>
        /// Propriedade referente ao total de base de calculo do IBS CBS de produtos da movimentação.
        /// </summary>
        public decimal TotalBaseCalculoIbsCbsProduto
        {
            get { return GetProperty(() => TotalBaseCalculoIbsCbsProduto); }
            set { SetProperty(() => TotalBaseCalculoIbsCbsProduto, value); }
        }

        /// <summary>
        /// Propriedade referente ao total de IBS do produto da movimentação.
        /// </summary>
        public decimal TotalIbs
        {
            get { return GetProperty(() => TotalIbs); }
            set { SetProperty(() => TotalIbs, value); }
        }

        /// <summary>
        /// Propriedade referente ao total de IBS Municipal do produto da movimentação.
        /// </summary>
        public decimal TotalIbsMunicipio
        {
            get { return GetProperty(() => TotalIbsMunicipio); }
            set { SetProperty(() => TotalIbsMunicipio, value); }
        }

        /// <summary>
        /// Propriedade referente ao total de CBS do produto da movimentação.
        /// </summary>
        public decimal TotalCbs
        {
            get { return GetProperty(() => TotalCbs); }
            // Setting CBS also recomputes the combined IBS CBS total. Totalizar and
            // ProjectedAsViewModel both set CBS after IBS and municipal IBS, so the combined total
            // reflects all three; setting IBS alone leaves it stale.
            set { SetProperty(() => TotalCbs, value, TotalizarImposto); }
        }

        /// <summary>
        /// Propriedade referente ao total de IBS CBS do produto da movimentação.
        /// </summary>
        public decimal TotalIbsCbsProduto
        {
            get { return GetProperty(() => TotalIbsCbsProduto); }
            set { SetProperty(() => TotalIbsCbsProduto, value); }
        }

        ///<summary>
        /// Método responsável por retornar/definir o total dos impostos.
        ///</summary>
        public void TotalizarImposto()
        {
            // Example: IBS 10.00, municipal IBS 2.50 and CBS 8.75 give 21.25.
            TotalIbsCbsProduto = TotalIbs + TotalIbsMunicipio + TotalCbs;
        }

        ///<summary>
        /// Método responsável por totalizar.
        ///</summary>
        public override void Totalizar()
        {
            base.Totalizar();
            // Only product items that are not cancelled and whose fiscal operation counts toward
            // the document total are summed; if none qualify, every total becomes zero.
            var movimentacoes = Dto.Itens.Where(x => x.ProdutoServico.Produto.IsNot<ProdutoDtoNull>() && !x.Cancelado && x.OperacaoFiscal.CompoeTotalNota).ToListEmptyWhenNull();
            TotalBcIcms = movimentacoes.Sum(x => x.Percentual.ValorBaseCalculo);
            TotalIcms = movimentacoes.Sum(x => x.Percentual.Valor);
            TotalBcIcmsSt = movimentacoes.Sum(x => x.Percentual.ValorBaseCalculoSt);
            TotalIcmsSt = movimentacoes.Sum(x => x.Percentual.ValorSt);
            // The exempted ICMS total is declared in the base class and is summed here because
            // only products carry it.
            TotalIcmsDesonerado = movimentacoes.Sum(x => x.Percentual.ValorICMSDesonerado);
            TotalIpi = movimentacoes.Sum(x => x.Ipi.Valor);
            TotalProdutos = movimentacoes.Sum(x => x.TotalBruto);
            TotalIbs = movimentacoes.Sum(x => x.PercentualReformaTributaria.ValorIbsUf);
            TotalIbsMunicipio = movimentacoes.Sum(x => x.PercentualReformaTributaria.ValorIbsMunicipio);
            // CBS is assigned after both IBS values, so its setter adds up the final figures.
            TotalCbs = movimentacoes.Sum(x => x.PercentualReformaTributaria.ValorCbsUf);
            TotalBaseCalculoIbsCbsProduto = movimentacoes.Sum(x => x.PercentualReformaTributaria.ValorBaseCalculo);
        }

        ///<summary>
        /// Método responsável por projetar os dados vindo da <see cref="MovimentacaoDto" /> para ViewModel.
        ///</summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            TotalBcIcms = Dto.TotalBaseCalculoIcms;
            TotalBcIcmsSt = Dto.TotalBaseCalculoSubstituicaoTributaria;
            TotalIcms = Dto.TotalIcms;
            // Both IBS values are set before CBS so the combined total is computed from the loaded
            // values.
            TotalIbs = Dto.TotalIbs;
            TotalIbsMunicipio = Dto.TotalIbsMunicipio;
            TotalCbs = Dto.TotalCbs;
            // The IBS CBS tax base is not read back from the document here, so it keeps its last
            // value until Totalizar runs.
            TotalIcmsSt = Dto.TotalSubstituicaoTributaria;
            TotalIcmsDesonerado = Dto.TotalIcmsDesonerado;
            TotalIpi = Dto.TotalIpi;
            TotalProdutos = Dto.TotalProdutos;
            // This shows the exempted ICMS total; derived document types collapse it again after
            // calling this.
            MostrarTotalIcmsDesonerado = Visibility.Visible;
        }

        ///<summary>
        /// Método responsável por atualizar os dados dos totalizadores da movimentação.
        ///</summary>
        ///<typeparam name="T">Qualquer tipo de documento: <see cref="OrcamentoVendaDto" /> / <see cref="PedidoVendaDto" /> / <see cref="VendaDto"/> </typeparam>
        public override void AtualizarDto<T>(ref T dto)
        {
            var model = dto as MovimentacaoDto;
            // A document that is not a MovimentacaoDto is left untouched.
            if (model.IsNull())
            {
                return;
            }

            model.TotalBaseCalculoIcms = TotalBcIcms;
            model.TotalBaseCalculoSubstituicaoTributaria = TotalBcIcmsSt;
            model.TotalIcms = TotalIcms;
            model.TotalSubstituicaoTributaria = TotalIcmsSt;
            model.TotalIcmsDesonerado = TotalIcmsDesonerado;
            model.TotalIpi = TotalIpi;
            model.TotalProdutos = TotalProdutos;
            // The document holds a single IBS CBS base, and it gets only the product base.
            model.TotalBaseCalculoIbsCbs = TotalBaseCalculoIbsCbsProduto;
            model.TotalIbs = TotalIbs;
            model.TotalIbsMunicipio = TotalIbsMunicipio;
            model.TotalCbs = TotalCbs;
            base.AtualizarDto(ref model);
        }
    }
}
