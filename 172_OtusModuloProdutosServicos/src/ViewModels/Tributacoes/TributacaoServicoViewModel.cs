/*
 * Extends the shared tax view model for services by adding municipal taxation selection and the
 * municipal tax code, and switches the classification field from NCM to NBS. ProjectedAsViewModel
 * loads the base data first, then builds the municipal list, selects the saved entry and copies
 * the code. AtualizarDto writes the municipal fields before the base writes NCM/NBS and federal
 * taxation. Dispose empties the municipal list before the base releases its own state.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.NsCBenefsFiscais;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using static Otus.Infraestrutura.Models.DadosSistema;
using Otus.Modulo.ProdutosServicos.Events;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Tributacoes
{
    public class TributacaoServicoViewModel : TributacaoViewModel
    {
        #region Constructor

        public TributacaoServicoViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto) : base(produtoServicoEmpresaDto) { }

        #endregion

        #region Command Parameter

        /// <summary>
        /// A new parameter is built on every read. The callback turns the chosen
        /// TributacaoMunicipalDto into an EntityDescricaoDto, adds it only if no list item has the
        /// same Id, and then selects by Id.
        /// </summary>
        public SelecaoCommandParameter<TributacaoMunicipalDto> TributacaoMunicipalCommandParameter
            => new SelecaoCommandParameter<TributacaoMunicipalDto>("TributacaoMunicipalListaView", tributacaoMunicipal =>
            {
                var tributacao = new EntityDescricaoDto
                {
                    Id = tributacaoMunicipal.Id,
                    Descricao = tributacaoMunicipal.Descricao,
                    Ativo = tributacaoMunicipal.Ativo,
                    DataInclusao = tributacaoMunicipal.DataInclusao,
                    ToText = tributacaoMunicipal.ToText,
                    Versao = tributacaoMunicipal.Versao
                };

                if (TributacoesMunicipal.All(x => x.Id != tributacaoMunicipal.Id))
                    TributacoesMunicipal.Add(tributacao);

                // Selection looks up by Id, so when the Id was already listed, the existing item
                // is selected rather than the newly built object.
                PosicionarTributacaoMunicipal(tributacao);
            }, true);

        #endregion

        #region Propriedades NFSe

        public ObservableCollection<EntityDescricaoDto> TributacoesMunicipal { get; protected set; }

        [Required(ErrorMessage = "O campo 'Tributação municipal' é obrigatório.")]
        public EntityDescricaoDto TributacaoMunicipal
        {
            get { return GetProperty(() => TributacaoMunicipal); }
            set { SetProperty(() => TributacaoMunicipal, value); }
        }

        public string CodigoTributacaoMunicipio
        {
            get { return GetProperty(() => CodigoTributacaoMunicipio); }
            set { SetProperty(() => CodigoTributacaoMunicipio, value); }
        }

        public Visibility MostrarCamposNfse
        {
            get
            {
                // NFSe fields are hidden whenever the output configuration does not enable sending
                // service invoices.
                if (!ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
        #endregion

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            // The list must exist before PosicionarTributacaoMunicipal runs, because that method
            // searches it.
            TributacoesMunicipal = new ObservableCollection<EntityDescricaoDto>(Dto.TributacoesMunicipais);
            PosicionarTributacaoMunicipal(Dto.ServicoEmpresa.TributacaoMunicipal);
            CodigoTributacaoMunicipio = Dto.ServicoEmpresa.CodigoTributacaoMunicipio;
        }

        #region NVCM/NBS
        protected override void PreencherNCMNBS()
        {
            // Takes the DTO's NcmNbs only when it carries a real NBS. Otherwise the null object is
            // assigned, and the NCMNBS setter then clears the description.
            NCMNBS = Dto.NcmNbs.Nbs.Is<NBSDtoNull>() ? new NCMNBSDtoNull() : Dto.NcmNbs;
        }

        /// <summary>
        /// Rejects any selection whose Nbs part is NBSDtoNull and shows the message centred.
        /// </summary>
        protected override ValidateParameter<NCMNBSDto> ValidateNCMNBSSelecionado
        {
            get
            {
                return
                    new ValidateParameter<NCMNBSDto>(
                        ncmDto => ncmDto.Nbs.IsNot<NBSDtoNull>(),
                        "Selecione um registro tipo 'NBS'! ",
                        HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Overridden only to attach the Required rule. The value still comes from the base.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'NBS' é obrigatório.")]
        public override string CodigoDescricaoNCMNBS
        {
            get { return base.CodigoDescricaoNCMNBS; }
        }

        public override string DescricaoNCMNBS => "NBS";
        #endregion

        #region Métodos

        private void PosicionarTributacaoMunicipal(EntityDescricaoDto tributacaoMunicipalDto)
        {
            // A null-object input clears the selection, and an Id that is not in the list also
            // gives null through FirstOrDefault.
            TributacaoMunicipal = tributacaoMunicipalDto.Is<EntityDescricaoDtoNull>() ? null : TributacoesMunicipal.FirstOrDefault(x => x.Id.Equals(tributacaoMunicipalDto.Id));
        }
        #endregion

        #region Atualizar Dto

        public override void AtualizarDto<T>(ref T dto)
        {
            var atualizarDto = dto as ProdutoServicoEmpresaDto;
            if (atualizarDto == null) return;

            // The municipal fields are set before the base call, which then fills NcmNbs and
            // TributacaoFederal.
            atualizarDto.ServicoEmpresa.TributacaoMunicipal = TributacaoMunicipal;
            atualizarDto.ServicoEmpresa.CodigoTributacaoMunicipio = CodigoTributacaoMunicipio;

            base.AtualizarDto(ref atualizarDto);
        }
        #endregion

        #region Dispose
        public override void Dispose()
        {
            // The collection is emptied and released before the base disposes its subscription and
            // collection.
            TributacoesMunicipal.Clear();
            TributacoesMunicipal = null;

            base.Dispose();
        }
        #endregion
    }
}
