/*
 * Form over a RelacaoCfopDevolucaoDto that adds one tab, whose view model is built from the base's
 * Dto property; RelacaoCfopDevolucaoViewModel.CriarFormulario creates it.
 */
using MelriRa.Application.Main.Dto.Cadastros.RelacoesCfopDevolucao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.RelacoesCfopDevolucao.ViewModels
{
    public class RelacaoCfopDevolucaoFormulario : FormularioEntity<RelacaoCfopDevolucaoDto>
    {
        public RelacaoCfopDevolucaoFormulario(RelacaoCfopDevolucaoDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new RelacaoCfopDevolucaoAbaViewModel(new RelacaoCfopDevolucaoViewModel(Dto)));
        }
    }
}
