/*
 * Form over a PagamentoMdfeDto that always registers three tabs: payment, payment components and
 * bank information. Each tab wraps a view model built from the form's Dto. When evento is true, a
 * fourth tab for ViagensAcobertadasViewModel is added after them.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.PagamentosViewModel
{
    public class PagamentoFormulario : FormularioEntity<PagamentoMdfeDto>
    {
        public PagamentoFormulario(PagamentoMdfeDto dto, bool evento) : base(dto)
        {
            AdicionarProjetarAbas
            (
                new PagamentoAbaViewModel(new ItemPagamentoViewModel(Dto)),
                new ComponentesPagamentoAbaViewModel(new ComponentesPagamentoViewModel(Dto)),
                new InformacoesBancariasPagamentoAbaViewModel(new InformacoesBancariasViewModel(Dto))
            );

            // ItemPagamentoViewModel.CriarFormulario passes false here.
            if (evento)
            {
                AdicionarProjetarAbas
                (
                    new PagamentoViagensAbaViewModel(new ViagensAcobertadasViewModel(Dto))
                );
            }

        }
    }
}
