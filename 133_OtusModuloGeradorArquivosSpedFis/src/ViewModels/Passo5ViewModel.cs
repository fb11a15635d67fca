/*
 * Backs step 5 of the SPED Fiscal generator, which sets the ICMS ST modality for incoming
 * third-party documents and for own-issue notes and picks the CST ICMS and CSOSN codes listed in
 * CstCsosnNaoEscriturarIcms. ProjectedAsViewModel turns the DTO into two pairs of opposite flags
 * and fills an available-codes list and a selected-codes list. The add and remove commands move
 * codes into and out of the selection, and AtualizarDto writes the flags and selected codes back.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSOSN;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels
{
    public class Passo5ViewModel : ViewModelDtoBase<GeradorArquivoSpedFiscalDto>
    {
        #region Construtores

        public Passo5ViewModel(GeradorArquivoSpedFiscalDto dto) : base(dto)
        {
            // The add command uses PodeAdicionarCstCsosn as its can-execute test. The remove
            // command receives the item to drop as its parameter.
            AdicionarCstCsosnCommand = new DelegateCommand(AdicionarCstCsosn, PodeAdicionarCstCsosn);
            RemoverCstCsosnCommand = new DelegateCommand<object>(RemoverCstCsosn);
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Returns true only when an available code is selected and no selected entry shares its
        /// Codigo, so the same code cannot be added twice. Both lists must first be built by
        /// ProjectedAsViewModel.
        /// </summary>
        private bool PodeAdicionarCstCsosn()
        {
            if (SituacoesTributarias.PossuiItemSelecionado)
            {
                return !SituacoesTributariasSelecionadas.Existe(x => x.Codigo.Equals(SituacoesTributarias.ItemSelecionado.Codigo));
            }

            return false;
        }

        private void AdicionarCstCsosn()
        {
            SituacoesTributariasSelecionadas.Adicionar(SituacoesTributarias.ItemSelecionado);
            // Clearing the selection makes PodeAdicionarCstCsosn return false until another code
            // is picked.
            SituacoesTributarias.ItemSelecionado = null;
        }

        private void RemoverCstCsosn(object obj)
        {
            // The command parameter is cast with as, so any other type reaches Remover as null.
            var situacaoTributariaDto = obj as SituacaoTributariaDto;
            SituacoesTributariasSelecionadas.Remover(situacaoTributariaDto);
        }

        public override void ProjectedAsViewModel()
        {
            // For the two listed modalities the entry flags end up opposite. Any other modality
            // leaves both flags as they were.
            switch (Dto.ModalidadeSpedFiscal)
            {
                case ModalidadeSpedFiscal.SemStNaEntrada:
                    EscriturarIcmsStEntradaEmitidaTerceiros = false;
                    NaoEscriturarIcmsStEntradaEmitidaTerceiros = true;
                    break;
                case ModalidadeSpedFiscal.ComStNaEntrada:
                    EscriturarIcmsStEntradaEmitidaTerceiros = true;
                    NaoEscriturarIcmsStEntradaEmitidaTerceiros = false;
                    break;
            }

            if (Dto.EscriturarIcmsStNotaEmissaoPropria)
            {
                EscriturarIcmsStNotasEmissaoPropria = true;
                NaoEscriturarIcmsStNotasEmissaoPropria = false;
            }
            else
            {
                EscriturarIcmsStNotasEmissaoPropria = false;
                NaoEscriturarIcmsStNotasEmissaoPropria = true;
            }

            // This list is created before AdicionarSituacoesTributarias because that method adds
            // the preselected codes into it.
            SituacoesTributariasSelecionadas = new Lista<SituacaoTributariaDto>();

            AdicionarSituacoesTributarias();
        }

        public void AdicionarSituacoesTributarias()
        {
            // Both queries read all SituacaoTributaria value objects and keep one subtype each,
            // CSOSN here and CSTICMS below, before projecting them to DTOs.
            var csosnCollection = CSOSNProjection.ProjectedAsCollectionDto(ValueObjectService<SituacaoTributaria, SituacaoTributariaValueObjectRepository>.ObterTodos().OfType<CSOSN>()).ToListEmptyWhenNull();

            var computedData = new List<SituacaoTributariaDto>(CSTICMSProjection.ProjectedAsCollectionDto(ValueObjectService<SituacaoTributaria, SituacaoTributariaValueObjectRepository>.ObterTodos().OfType<CSTICMS>()).ToListEmptyWhenNull());

            // The combined list holds the CST ICMS codes first, then the CSOSN codes.
            computedData.AddRange(csosnCollection);

            SituacoesTributarias = new Lista<SituacaoTributariaDto>();
            SituacoesTributarias.Limpar();
            SituacoesTributarias.AdicionarSemPosicionar(computedData);
            // Entries are preselected by Codigo. Example: if the DTO holds codes A and B and both
            // are among the loaded entries, both land in the selected list, so codes saved by
            // AtualizarDto show as selected again.
            SituacoesTributariasSelecionadas.Adicionar(computedData.Where(x => Dto.CstCsosnNaoEscriturarIcms.Contains(x.Codigo)));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var arquivoFiscalDto = dto as GeradorArquivoSpedFiscalDto;
            if (arquivoFiscalDto.IsNull())
            {
                return;
            }

            // Only the first entry flag is read: true gives ComStNaEntrada and false gives
            // SemStNaEntrada.
            arquivoFiscalDto.ModalidadeSpedFiscal = EscriturarIcmsStEntradaEmitidaTerceiros ? ModalidadeSpedFiscal.ComStNaEntrada : ModalidadeSpedFiscal.SemStNaEntrada;
            arquivoFiscalDto.EscriturarIcmsStNotaEmissaoPropria = EscriturarIcmsStNotasEmissaoPropria;
            // Only the codes are stored, which matches how AdicionarSituacoesTributarias
            // re-selects entries by Codigo.
            arquivoFiscalDto.CstCsosnNaoEscriturarIcms = SituacoesTributariasSelecionadas.Itens.Select(x => x.Codigo);

            base.AtualizarDto(ref arquivoFiscalDto);
        }

        #endregion

        #region Propriedades

        public bool EscriturarIcmsStEntradaEmitidaTerceiros
        {
            get { return GetProperty(() => EscriturarIcmsStEntradaEmitidaTerceiros); }
            set { SetProperty(() => EscriturarIcmsStEntradaEmitidaTerceiros, value); }
        }

        /// <summary>
        /// Set as the opposite of EscriturarIcmsStEntradaEmitidaTerceiros during projection, but
        /// never written back to the DTO.
        /// </summary>
        public bool NaoEscriturarIcmsStEntradaEmitidaTerceiros
        {
            get { return GetProperty(() => NaoEscriturarIcmsStEntradaEmitidaTerceiros); }
            set { SetProperty(() => NaoEscriturarIcmsStEntradaEmitidaTerceiros, value); }
        }

        public bool EscriturarIcmsStNotasEmissaoPropria
        {
            get { return GetProperty(() => EscriturarIcmsStNotasEmissaoPropria); }
            set { SetProperty(() => EscriturarIcmsStNotasEmissaoPropria, value); }
        }

        /// <summary>
        /// Set as the opposite of EscriturarIcmsStNotasEmissaoPropria during projection, but never
        /// written back to the DTO.
        /// </summary>
        public bool NaoEscriturarIcmsStNotasEmissaoPropria
        {
            get { return GetProperty(() => NaoEscriturarIcmsStNotasEmissaoPropria); }
            set { SetProperty(() => NaoEscriturarIcmsStNotasEmissaoPropria, value); }
        }

        /// <summary>
        /// Holds every CST ICMS and CSOSN code offered. Its ItemSelecionado feeds the add command.
        /// </summary>
        public Lista<SituacaoTributariaDto> SituacoesTributarias
        {
            get { return GetProperty(() => SituacoesTributarias); }
            set { SetProperty(() => SituacoesTributarias, value); }
        }

        public Lista<SituacaoTributariaDto> SituacoesTributariasSelecionadas
        {
            get { return GetProperty(() => SituacoesTributariasSelecionadas); }
            set { SetProperty(() => SituacoesTributariasSelecionadas, value); }
        }

        public ICommand AdicionarCstCsosnCommand { get; set; }
        public ICommand RemoverCstCsosnCommand { get; set; }

        #endregion
    }
}
