/*
 * Edits the regularly taxed IBS/CBS percentage of an item: the chosen CST, the classification list
 * that depends on it, and the IBS state, IBS municipal and CBS rates. ProjectedAsViewModel loads
 * the view model from the bound PercentualRegularDto. After that, the rate setters and the CST
 * selection callback write changes straight back into that same Dto. ObterDto, by contrast, builds
 * a separate PercentualRegularDto from the current values, and the classification list is rebuilt
 * from ObterClassificacao whenever the CST is loaded or picked.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Reformas;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Validators;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Dynamic;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Concessoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.CsSTIBSCBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public class TributadoRegularViewModel : ViewModelDtoBase<PercentualRegularDto>
    {
        public TributadoRegularViewModel(PercentualRegularDto dto) : base(dto)
        {

        }
        
        /// <summary>
        /// Validation hangs on this derived text rather than on the CST object: with no CST
        /// selected it yields null, which Required reports as the missing 'CST' error.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CST' é obrigatório.")]
        public string SituacaoTributariaDescricao => HelperObject.IsNull(SituacaoTributaria) ? default(string) : SituacaoTributaria.ToText;
        
        /// <summary>
        /// A new parameter object is built on every read. Its callback runs with the CST chosen in
        /// the CSTIBSCBSListaView list and repeats the CST steps of ProjectedAsViewModel, updating
        /// both the view model and Dto.
        /// </summary>
        public ISelecaoCommandParameter CSTIBSCBSCommandParameter => new SelecaoCommandParameter<CSTIBSCBSDto>("CSTIBSCBSListaView", (situacaoTributaria) =>
        {
            SituacaoTributaria = situacaoTributaria;
            Dto.SituacaoTributariaRegularIbsCbs = situacaoTributaria;
            CstInformado = HelperObject.IsExactlyObject<CSTIBSCBSDto>(SituacaoTributaria);
            // A fresh list replaces the old one so the previous CST's classifications do not
            // remain. The positioning below looks up the classification code still stored in Dto,
            // which this callback leaves unchanged.
            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar(ObterClassificacao()); 
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaRegularIbsCbs.Codigo));
        }, true);

        /// <summary>
        /// The setter also raises a change for SituacaoTributariaDescricao, since that property is
        /// computed from this one and would otherwise show and validate a stale value.
        /// </summary>
        public SituacaoTributariaReformaTributariaDto SituacaoTributaria 
        { 
            get { return GetProperty(() => SituacaoTributaria); }
            set
            {
                SetProperty(() => SituacaoTributaria, value, () =>
                {
                    RaisePropertyChanged(() => SituacaoTributariaDescricao);
                });
            } 
        }

        /// <summary>
        /// Options offered for the current CST; its ItemSelecionado is what ObterDto returns as the
        /// classification.
        /// </summary>
        public Lista<ClassificacaoTributariaIbsCbsDto> ClassificacoesTributarias
        {
            get { return GetProperty(() => ClassificacoesTributarias); }
            set { SetProperty(() => ClassificacoesTributarias, value); }           
        }

        /// <summary>
        /// True only when SituacaoTributaria is exactly a CSTIBSCBSDto, so it is false after
        /// loading a CSTIBSCBSDtoNull, which ProjectedAsViewModel turns into null.
        /// </summary>
        public bool CstInformado
        {
            get { return GetProperty(() => CstInformado); }
            set { SetProperty(() => CstInformado, value); }
        }

        /// <summary>
        /// Each rate setter copies the value into Dto through the SetProperty callback, so the
        /// bound Dto follows edits without a separate save step. AliquotaIbsMunicipio and
        /// AliquotaCbs work the same way.
        /// </summary>
        public decimal AliquotaIbsUf
        {
            get { return GetProperty(() => AliquotaIbsUf); }
            set { SetProperty(() => AliquotaIbsUf, value, () =>
            {
                Dto.AliquotaIbsUf = AliquotaIbsUf;
            }); }
        }

        public decimal AliquotaIbsMunicipio
        {
            get { return GetProperty(() => AliquotaIbsMunicipio); }
            set { SetProperty(() => AliquotaIbsMunicipio, value, () =>
            {
                Dto.AliquotaIbsMunicipio = AliquotaIbsMunicipio;
            }); }
        }

        public decimal AliquotaCbs
        {
            get { return GetProperty(() => AliquotaCbs); }
            set { SetProperty(() => AliquotaCbs, value, () =>
            {
                Dto.AliquotaCbs = AliquotaCbs;
            }); }
        }

        /// <summary>
        /// Held only in the view model: neither Dto nor ObterDto carries this flag.
        /// </summary>
        public bool IndicadorDeDoacao
        {
            get { return GetProperty(() => IndicadorDeDoacao); }
            set { SetProperty(() => IndicadorDeDoacao, value); }
        }

        /// <summary>
        /// SituacaoTributaria is set first because ObterClassificacao and CstInformado both read
        /// it. Example: a Dto whose CST is a CSTIBSCBSDtoNull gives SituacaoTributaria null and
        /// CstInformado false, and the list is built from the null that ObterClassificacao returns.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            SituacaoTributaria = HelperObject.Is<CSTIBSCBSDtoNull>(Dto.SituacaoTributariaRegularIbsCbs) ? null : Dto.SituacaoTributariaRegularIbsCbs;
            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar(ObterClassificacao());
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaRegularIbsCbs.Codigo));
            CstInformado = HelperObject.IsExactlyObject<CSTIBSCBSDto>(SituacaoTributaria);
            // Assigning the rates through their properties also writes each value back into Dto,
            // which leaves it unchanged.
            AliquotaIbsUf = Dto.AliquotaIbsUf;
            AliquotaIbsMunicipio = Dto.AliquotaIbsMunicipio;
            AliquotaCbs = Dto.AliquotaCbs;
        }

        /// <summary>
        /// Returns a new dto holding only the CST, the selected classification and the three rates.
        /// Other members of the bound Dto are not copied, and Dto itself is not modified.
        /// </summary>
        public PercentualRegularDto ObterDto()
        {
            return new PercentualRegularDto
            {
                AliquotaCbs = AliquotaCbs,
                AliquotaIbsUf = AliquotaIbsUf,
                AliquotaIbsMunicipio = AliquotaIbsMunicipio,
                SituacaoTributariaRegularIbsCbs = SituacaoTributaria,                
                ClassificacaoTributariaRegularIbsCbs = ClassificacoesTributarias.ItemSelecionado,
            };
        }

        /// <summary>
        /// Maps the CST code to that CST's classification table and projects the table to dtos.
        /// Returns null when no CST is selected and falls back to the CST 000 table for any code
        /// not listed.
        /// </summary>
        public IEnumerable<ClassificacaoTributariaIbsCbsDto> ObterClassificacao() 
        {
            if (HelperObject.IsNull(SituacaoTributaria)) return null;

            // The leading zeros in the integer case labels are only formatting, because C# integer
            // literals have no octal form: 010 is ten and 011 is eleven. Example: Codigo 410
            // returns the CST410 table.
            switch (SituacaoTributaria?.Codigo)
            {
                case 000:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST000);   
                case 010:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST010);
                case 011:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST011);
                case 200:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST200);
                case 210:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST210);
                case 220:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST220);
                case 221:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST221);
                case 222:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST222);
                case 400:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST400);
                case 410:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST410);
                case 510:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST510);
                case 515:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST515);
                case 550:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST550);
                case 620:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST620);
                case 800:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST800);
                case 810:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST810);
                case 811:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST811);
                case 820:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST820);
                case 830:
                    return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST830);
            }

            // Reached for codes without a case, such as 420, which therefore get the CST 000
            // classifications.
            return ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST000);
        }
    }
}
