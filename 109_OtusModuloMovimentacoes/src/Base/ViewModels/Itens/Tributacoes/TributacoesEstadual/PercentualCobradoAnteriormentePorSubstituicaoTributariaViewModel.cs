/*
 * Holds ten decimal values and a specifier code of a PercentualDto as bindable properties.
 * ProjectedAsViewModel copies the ten values from Dto into the properties. AtualizarDto copies the
 * same ten back into whatever PercentualDto it is given, then calls the ViewModelDtoBase version.
 * The Interestadual subclass adds its fields by handling them first and then calling these
 * methods, so both directions stay in step field for field.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    /// <summary>
    /// Implements ICodigoEspecificadorSubstituicaoTributaria so that
    /// SituacaoTributariaViewModel.AtualizarDto can pick up
    /// CodigoEspecificadorSubstituicaoTributaria from it when filling an ItemDto.
    /// </summary>
    public class PercentualCobradoAnteriormentePorSubstituicaoTributariaViewModel : ViewModelDtoBase<PercentualDto>, IPercentualViewModel, ICodigoEspecificadorSubstituicaoTributaria
    {
        public PercentualCobradoAnteriormentePorSubstituicaoTributariaViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Unlike the setters in the Interestadual subclass, these pass no callback to SetProperty.
        /// Their values are copied into a PercentualDto in AtualizarDto.
        /// </summary>
        public decimal PercentualFundoCombatePobrezaStInterno
        {
            get { return GetProperty(() => PercentualFundoCombatePobrezaStInterno); }
            set { SetProperty(() => PercentualFundoCombatePobrezaStInterno, value); }
        }

        public decimal ValorFundoCombatePobrezaStInterno
        {
            get { return GetProperty(() => ValorFundoCombatePobrezaStInterno); }
            set { SetProperty(() => ValorFundoCombatePobrezaStInterno, value); }
        }

        public decimal BaseCalculoStRetido
        {
            get { return GetProperty(() => BaseCalculoStRetido); }
            set { SetProperty(() => BaseCalculoStRetido, value); }
        }

        public decimal ValorIcmsStRetido
        {
            get { return GetProperty(() => ValorIcmsStRetido); }
            set { SetProperty(() => ValorIcmsStRetido, value); }
        }

        public decimal PercentualSubstituicaoTributaria
        {
            get { return GetProperty(() => PercentualSubstituicaoTributaria); }
            set { SetProperty(() => PercentualSubstituicaoTributaria, value); }
        }

        public decimal PercentualBaseCalculoIcmsEfetivo
        {
            get { return GetProperty(() => PercentualBaseCalculoIcmsEfetivo); }
            set { SetProperty(() => PercentualBaseCalculoIcmsEfetivo, value); }
        }

        public decimal ValorBaseCalculoIcmsEfetivo
        {
            get { return GetProperty(() => ValorBaseCalculoIcmsEfetivo); }
            set { SetProperty(() => ValorBaseCalculoIcmsEfetivo, value); }
        }

        public decimal PercentualIcmsEfetivo
        {
            get { return GetProperty(() => PercentualIcmsEfetivo); }
            set { SetProperty(() => PercentualIcmsEfetivo, value); }
        }

        public decimal ValorIcmsEfetivo
        {
            get { return GetProperty(() => ValorIcmsEfetivo); }
            set { SetProperty(() => ValorIcmsEfetivo, value); }
        }

        /// <summary>
        /// Neither loaded by ProjectedAsViewModel nor written by AtualizarDto. It leaves through
        /// the ICodigoEspecificadorSubstituicaoTributaria interface, whose reader copies it to
        /// ItemDto.CodigoEspecificadorSubstituicaoTributaria. A null here keeps the item's existing
        /// code.
        /// </summary>
        public string CodigoEspecificadorSubstituicaoTributaria
        {
            get { return GetProperty(() => CodigoEspecificadorSubstituicaoTributaria); }
            set { SetProperty(() => CodigoEspecificadorSubstituicaoTributaria, value); }
        }

        public decimal ValorIcmsSubstituto
        {
            get { return GetProperty(() => ValorIcmsSubstituto); }
            set { SetProperty(() => ValorIcmsSubstituto, value); }
        }

        /// <summary>
        /// Copies the same ten fields that AtualizarDto writes back, so the two methods mirror each
        /// other. The ViewModelDtoBase version is not called here.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            BaseCalculoStRetido = Dto.BaseCalculoStRetido;
            ValorIcmsStRetido = Dto.ValorIcmsStRetido;
            PercentualSubstituicaoTributaria = Dto.PercentualSubstituicaoTributaria;
            PercentualFundoCombatePobrezaStInterno = Dto.PercentualFundoCombatePobrezaStInterno;
            ValorFundoCombatePobrezaStInterno = Dto.ValorFundoCombatePobrezaStInterno;
            PercentualBaseCalculoIcmsEfetivo = Dto.PercentualBaseCalculoIcmsEfetivo;
            ValorBaseCalculoIcmsEfetivo = Dto.ValorBaseCalculoIcmsEfetivo;
            PercentualIcmsEfetivo = Dto.PercentualIcmsEfetivo;
            ValorIcmsEfetivo = Dto.ValorIcmsEfetivo;
            ValorIcmsSubstituto = Dto.ValorIcmsSubstituto;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var entity = dto as PercentualDto;
            // HelperObject.IsNull also catches a dto of another type, since the as cast turns it
            // into null. Such a call writes nothing.
            if (HelperObject.IsNull(entity))
                return;

            entity.PercentualFundoCombatePobrezaStInterno = PercentualFundoCombatePobrezaStInterno;
            entity.ValorFundoCombatePobrezaStInterno = ValorFundoCombatePobrezaStInterno;
            entity.BaseCalculoStRetido = BaseCalculoStRetido;
            entity.ValorIcmsStRetido = ValorIcmsStRetido;
            entity.PercentualSubstituicaoTributaria = PercentualSubstituicaoTributaria;
            entity.PercentualBaseCalculoIcmsEfetivo = PercentualBaseCalculoIcmsEfetivo;
            entity.ValorBaseCalculoIcmsEfetivo = ValorBaseCalculoIcmsEfetivo;
            entity.PercentualIcmsEfetivo = PercentualIcmsEfetivo;
            entity.ValorIcmsEfetivo = ValorIcmsEfetivo;
            entity.ValorIcmsSubstituto = ValorIcmsSubstituto;

            // Called last, after the ten fields are set, with the cast reference so the generic
            // base receives a PercentualDto.
            base.AtualizarDto(ref entity);
        }

        public void Totalizar(PercentualDto percentualDto)
        {
        }
    }
}
