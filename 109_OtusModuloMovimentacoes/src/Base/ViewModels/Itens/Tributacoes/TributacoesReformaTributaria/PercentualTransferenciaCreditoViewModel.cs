/*
 * Edits one IBS/CBS percentage entry of the credit-transfer kind over a
 * PercentualReformaTributariaDto. ProjectedAsViewModel loads classifications from the CST 800 set,
 * selects the DTO's current code, and copies the IBS/CBS transfer amounts and the donation flag.
 * The transfer amounts are visible only when the emission purpose code is 6. AtualizarDto writes
 * the selection, flag and amounts to a target DTO, sending zero for the amounts when they were not
 * visible.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using Otus.Infraestrutura.ViewModels;
using System;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public class PercentualTransferenciaCreditoViewModel : ViewModelDtoBase<PercentualReformaTributariaDto>, IPercentualReformaTributariaViewModel
    {
        /// <summary>
        /// Supplied at construction; only its Codigo is read, to set ValoresTransferirVisiveis.
        /// </summary>
        protected readonly CodigoDescricaoDto _finalidadeEmissao;

        public PercentualTransferenciaCreditoViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao) : base(dto) 
        {
            _finalidadeEmissao = finalidadeEmissao;
        }

        /// <summary>
        /// Null until ProjectedAsViewModel runs, and AtualizarDto reads its ItemSelecionado, so
        /// projection must come first.
        /// </summary>
        public Lista<ClassificacaoTributariaIbsCbsDto> Classificacoes
        {
            get { return GetProperty(() => Classificacoes); }
            set { SetProperty(() => Classificacoes, value); }
        }

        public decimal ValorIbsASerTransferido
        {
            get { return GetProperty(() => ValorIbsASerTransferido); }
            // Besides notifying, the callback mirrors the value into Dto.ValorIbsASerTransferido
            // as soon as it is set.
            set { SetProperty(() => ValorIbsASerTransferido, value, () => Dto.ValorIbsASerTransferido = ValorIbsASerTransferido); }
        }

        public decimal ValorCbsASerTransferido
        {
            get { return GetProperty(() => ValorCbsASerTransferido); }
            set { SetProperty(() => ValorCbsASerTransferido, value, () => Dto.ValorCbsASerTransferido = ValorCbsASerTransferido); }
        }

        public bool IndicadorDeDoacao
        {
            get { return GetProperty(() => IndicadorDeDoacao); }
            set { SetProperty(() => IndicadorDeDoacao, value); }
        }

        /// <summary>
        /// Drives both the view and the zeroing of the transfer amounts in AtualizarDto.
        /// </summary>
        public bool ValoresTransferirVisiveis
        {
            get { return GetProperty(() => ValoresTransferirVisiveis); }
            set { SetProperty(() => ValoresTransferirVisiveis, value); }
        }

        /// <summary>
        /// No totalling in this class; derived classes may override.
        /// </summary>
        public virtual void Totalizar(PercentualReformaTributariaDto percentualDto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();
            // Only classifications of the CST 800 set are listed.
            Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST800));
            // Positions the list on the DTO's classification by Codigo; a null
            // Dto.ClassificacaoTributariaIbsCbs would fail here.
            Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));

            // Transferir
            ValorIbsASerTransferido = Dto.ValorIbsASerTransferido;
            ValorCbsASerTransferido = Dto.ValorCbsASerTransferido;
            IndicadorDeDoacao = Dto.IndicadorDeDoacao;
            // Any purpose code other than 6 leaves the transfer fields hidden.
            ValoresTransferirVisiveis = _finalidadeEmissao.Codigo.Equals(6);

            return;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any other type, or null, leaves the target untouched and skips the base update.
            if (!(dto is PercentualReformaTributariaDto percentualReformaTributariaDto))
            {
                return;
            }

            percentualReformaTributariaDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;
            // Example: ValorIbsASerTransferido of 30.00 with the fields hidden is written as 0.
            percentualReformaTributariaDto.ValorIbsASerTransferido = ValoresTransferirVisiveis ? ValorIbsASerTransferido : decimal.Zero;
            percentualReformaTributariaDto.ValorCbsASerTransferido = ValoresTransferirVisiveis ? ValorCbsASerTransferido : decimal.Zero;
            percentualReformaTributariaDto.IndicadorDeDoacao = IndicadorDeDoacao;
            // Passes the local variable by ref, so the caller's own dto reference is never
            // replaced.
            base.AtualizarDto(ref percentualReformaTributariaDto);
        }
    }
}
