/*
 * Wraps a PercentualReformaTributariaDto as an editable item whose only editable choice is a tax
 * classification from the CST 800 set. ProjectedAsViewModel builds that list and positions it on
 * the saved code, and AtualizarDto writes the selection back before delegating to the base update.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
    public class TransferenciaCreditoViewModel : SituacaoTributariaReformaTributariaItemViewModel
    {
        public TransferenciaCreditoViewModel(PercentualReformaTributariaDto dto) : base(dto)
        {
            
        }

        public override string Informacao
        {
            // Produces empty text until SituacaoTributariaDto exists; otherwise it shows the CST
            // code and the selected classification code, zero-padded when they are numeric.
            get
            {
                if (!HelperObject.IsNull(SituacaoTributariaDto))
                    return $"CST {SituacaoTributariaDto?.Codigo:000} - Classificação: {ClassificacoesTributarias?.ItemSelecionado?.Codigo:000000}";

                return string.Empty;
            }
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            // Only the CST 800 classifications are loaded, and the list is positioned on Dto's
            // current classification code.
            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar
            (
                ClassificacaoTributariaProjection.ProjectedAsCollectionDto
                (
                    ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST800
                )
            );
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));

        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A dto of any other type returns at once, so neither this class nor the base writes
            // anything.
            PercentualReformaTributariaDto percentual = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(percentual))
            {
                return;
            }

            // Relies on ProjectedAsViewModel having created ClassificacoesTributarias.
            percentual.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;

            base.AtualizarDto(ref percentual);
        }
    }
}
