/*
 * Edits the ProdutoPredominante part of a ManifestoEletronicoDocumentoFiscalDto: description, EAN,
 * NCM, cargo type and an optional CargaLotacaoDto. ProjectedAsViewModel copies those fields into
 * bindable properties and selects the matching cargo type, and AtualizarDto writes them back. The
 * user picks a CargaLotacao through a selection command parameter that opens CargaLotacaoFichaView
 * and stores the DTO it returns. Clearing it puts a CargaLotacaoDtoNull in its place rather than
 * null.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class ProdutoPredominanteViewModel : ViewModelDtoBase<ManifestoEletronicoDocumentoFiscalDto>
    {
        public ProdutoPredominanteViewModel(ManifestoEletronicoDocumentoFiscalDto dto) : base(dto)
        {
            // TiposCarga already exists here because its initializer runs before this constructor
            // body. It is filled with the name/value pairs of TipoCargaEnum.
            TiposCarga.Adicionar(HelperEnum.ObterParDeValores<TipoCargaEnum>());

            RemoverCargaLotacaoCommand = new DelegateCommand(RemoverCargaLotacao);
        }

        private void RemoverCargaLotacao()
        {
            // Using a null object instead of null keeps CargaLotacaoToText and the command
            // parameter working, and the text then becomes empty.
            CargaLotacao = new CargaLotacaoDtoNull();
        }

        public Lista<KeyValuePair<string, TipoCargaEnum>> TiposCarga { get; set; } = new Lista<KeyValuePair<string, TipoCargaEnum>>();

        public ISelecaoCommandParameter CargaLotacaoCommandParameter
        {
            get
            {
                // A new parameter is built on every read. It carries the current CargaLotacao
                // under the key "Dto", and its callback assigns the returned DTO back to
                // CargaLotacao.
                var selecaoCommandParameter = new SelecaoCommandParameter<CargaLotacaoDto>("CargaLotacaoFichaView", dto =>
                {
                    CargaLotacao = dto;
                }, true);
                selecaoCommandParameter.AdicionarParametro("Dto", CargaLotacao);
                return selecaoCommandParameter;
            }
        }


        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public string Ean
        {
            get { return GetProperty(() => Ean); }
            set { SetProperty(() => Ean, value); }
        }

        public string Ncm
        {
            get { return GetProperty(() => Ncm); }
            set { SetProperty(() => Ncm, value); }
        }

        public CargaLotacaoDto CargaLotacao
        {
            get { return GetProperty(() => CargaLotacao); }
            set
            {
                SetProperty(() => CargaLotacao, value, () =>
                {
                    // The text and the command parameter both depend on CargaLotacao, so bindings
                    // are told to read them again after each change.
                    RaisePropertiesChanged(() => CargaLotacaoToText, () => CargaLotacaoCommandParameter);
                });
            }
        }

        public string CargaLotacaoToText
        {
            get
            {
                return HelperObject.Is<CargaLotacaoDtoNull>(CargaLotacao) ? string.Empty : CargaLotacao.ToText;
            }
        }
        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.ProdutoPredominante.Descricao;
            Ean = Dto.ProdutoPredominante.Ean;
            Ncm = Dto.ProdutoPredominante.Ncm;
            CargaLotacao = Dto.ProdutoPredominante.CargaLotacao;
            // Selects the pair whose enum value equals the DTO's TipoCarga cast to TipoCargaEnum.
            TiposCarga.Posicionar(x => x.Value == (TipoCargaEnum)Dto.ProdutoPredominante.TipoCarga);
        }

        public override void AtualizarDto<TDto>(ref TDto dto)
        {
            var manifestoEletronicoDocumentoFiscal = dto as ManifestoEletronicoDocumentoFiscalDto;
            manifestoEletronicoDocumentoFiscal.ProdutoPredominante.Descricao = Descricao;
            manifestoEletronicoDocumentoFiscal.ProdutoPredominante.Ean = Ean;
            manifestoEletronicoDocumentoFiscal.ProdutoPredominante.Ncm = Ncm;
            manifestoEletronicoDocumentoFiscal.ProdutoPredominante.CargaLotacao = CargaLotacao;
            // Stores the enum value of whichever pair is currently selected in TiposCarga.
            manifestoEletronicoDocumentoFiscal.ProdutoPredominante.TipoCarga = TiposCarga.ItemSelecionado.Value;
            base.AtualizarDto(ref manifestoEletronicoDocumentoFiscal);
        }

        public System.Windows.Input.ICommand RemoverCargaLotacaoCommand { get; set; }
    }
}
