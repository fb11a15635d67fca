/*
 * Totals the service items of a fiscal movement for display, on top of the totals kept by
 * DocumentoAuxiliarTotalizacaoViewModel. Totalizar recomputes the service totals from the DTO's
 * items, ProjectedAsViewModel loads the totals already stored in the DTO, and AtualizarDto copies
 * them back into a MovimentacaoDto. Both Totalizar and ProjectedAsViewModel run the base logic
 * first and then set the service values. Within this class the IBS/CBS totals are set only by
 * Totalizar.
 */
using System;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using System.Windows;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes
{
    public class DocumentoFiscalTotalizacaoServicoViewModel : DocumentoAuxiliarTotalizacaoViewModel
    {
        #region [ Construtor ]

        public DocumentoFiscalTotalizacaoServicoViewModel(MovimentacaoDto dto, Action obterMovimentacaoCalculada, Func<CustosDto> obterCustos, Func<MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes.AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto)
            : base(dto, obterMovimentacaoCalculada, obterCustos, permitirVenderAcimaDoLimiteDeDesconto)
        {}

        #endregion [ Construtor ]

        #region [ Propriedades ]

        public decimal TotalServicos
        {
            get { return GetProperty(() => TotalServicos); }
            set { SetProperty(() => TotalServicos, value); }
        }

        public decimal TotalPis
        {
            get { return GetProperty(() => TotalPis); }
            set { SetProperty(() => TotalPis, value); }
        }

        public decimal TotalCofins
        {
            get { return GetProperty(() => TotalCofins); }
            set { SetProperty(() => TotalCofins, value); }
        }

        public decimal TotalBaseCalculoIss
        {
            get { return GetProperty(() => TotalBaseCalculoIss); }
            set { SetProperty(() => TotalBaseCalculoIss, value); }
        }

        public decimal TotalIss
        {
            get { return GetProperty(() => TotalIss); }
            set { SetProperty(() => TotalIss, value); }
        }

        public decimal TotalIbsCbsServico
        {
            get { return GetProperty(() => TotalIbsCbsServico); }
            set { SetProperty(() => TotalIbsCbsServico, value); }
        }

        public decimal TotalBaseCalculoIbsCbsServico
        {
            get { return GetProperty(() => TotalBaseCalculoIbsCbsServico); }
            set { SetProperty(() => TotalBaseCalculoIbsCbsServico, value); }
        }

        #endregion [ Propriedades ]

        #region [ Métodos ]

        public override void Totalizar()
        {
            base.Totalizar();

            // An item counts only when its service is not the ServicoDtoNull object, it is not
            // cancelled, and its fiscal operation has CompoeTotalNota set. If no item passes,
            // every sum below is zero.
            var itensServicos = Dto.Itens.Where(x => x.ProdutoServico.Servico.IsNot<ServicoDtoNull>() && !x.Cancelado
                                                                                        && x.OperacaoFiscal.CompoeTotalNota).ToListEmptyWhenNull();

            // Each total is a plain sum over the filtered items. For example, items with
            // TotalBruto 100 and 50 where the second is cancelled give TotalServicos = 100.
            TotalServicos = itensServicos.Sum(x => x.TotalBruto);
            TotalPis = itensServicos.Sum(x => x.Pis.Valor);
            TotalCofins = itensServicos.Sum(x => x.Cofins.Valor);
            TotalBaseCalculoIss = itensServicos.Sum(x => x.Iss.ValorBaseCalculo);
            TotalIss = itensServicos.Sum(x => x.Iss.Valor);

            // Calculo IBS / CBS
            TotalIbsCbsServico = itensServicos.Sum(x => x.PercentualReformaTributaria.TotalIbsCbs);
            TotalBaseCalculoIbsCbsServico = itensServicos.Sum(x => x.PercentualReformaTributaria.ValorBaseCalculo);
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            // These values come straight from the stored DTO totals, not from the items, so they
            // show whatever was last saved until Totalizar runs again.
            TotalServicos = Dto.TotalServicos;
            TotalPis = Dto.TotalPisServicos;
            TotalCofins = Dto.TotalCofinsServicos;
            TotalBaseCalculoIss = Dto.TotalBaseCalculoIss;
            TotalIss = Dto.TotalIss;

            //O detalhe do item quando não é item de ICMS deve esconder o valor.
            MostrarTotalIcmsDesonerado = Visibility.Collapsed;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoDto = dto as MovimentacaoDto;

            // Any target that is not a MovimentacaoDto returns here before the base call, so its
            // base fields are not updated either.
            if (movimentacaoDto.IsNull())
            {
                return;
            }

            movimentacaoDto.TotalServicos = TotalServicos;
            movimentacaoDto.TotalPisServicos = TotalPis;
            movimentacaoDto.TotalCofinsServicos = TotalCofins;
            movimentacaoDto.TotalBaseCalculoIss = TotalBaseCalculoIss;
            movimentacaoDto.TotalIss = TotalIss;

            // The base update runs only after the service totals have been written to the DTO.
            base.AtualizarDto(ref movimentacaoDto);
        }
        #endregion [ Métodos ]
    }
}
