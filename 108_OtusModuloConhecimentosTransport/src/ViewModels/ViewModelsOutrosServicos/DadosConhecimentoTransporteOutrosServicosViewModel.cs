/*
 * Edits the other-services section of a CT-e: the service description, the quantity, and lists of
 * insurance entries and referenced documents. ProjectedAsViewModel loads these from the sub-DTO
 * given at construction. AtualizarDto writes them into the other-services part of a full CT-e DTO.
 * Entries are added through selection dialogs whose callbacks copy the returned DTO into a list,
 * and removed through commands. When the service type reported by CteAlterouTipoServicoCTe is
 * subcontracting, an empty referenced-document list makes the data invalid and adds a pendency.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsOutrosServicos
{
    public class DadosConhecimentoTransporteOutrosServicosViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoOutrosServicosDto>
    {
        /// <summary>
        /// Static, so the service type is shared by every instance of this class. A call to
        /// CteAlterouTipoServicoCTe on one instance changes Valid and Pendencies for all of them.
        /// </summary>
        private static TipoServicoCTe _tipoServico;
        /// <summary>
        /// Holds the subscription created in ProjectedAsViewModel so that Dispose can end it.
        /// </summary>
        private IDisposable _disposable;

        public Lista<InformacaoSeguroDto> Seguros { get; set; } = new Lista<InformacaoSeguroDto>();

        public Lista<DocumentoReferenciadoDto> DocumentosReferenciados { get; set; } = new Lista<DocumentoReferenciadoDto>();

        public DadosConhecimentoTransporteOutrosServicosViewModel(ConhecimentoTransporteEletronicoOutrosServicosDto dto) : 
            base(dto)
        {
            RemoverSeguroCommand = new DelegateCommand<InformacaoSeguroDto>(RemoverSeguro);
            RemoverDocumentoReferenciadoCommand = new DelegateCommand<DocumentoReferenciadoDto>(RemoverDocumentoReferenciado);
        }

        private void RemoverSeguro(InformacaoSeguroDto obj)
        {
            Seguros.Remover(obj);
        }

        private void RemoverDocumentoReferenciado(DocumentoReferenciadoDto obj)
        {
            DocumentosReferenciados.Remover(obj);
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Serviço prestado' é obrigatório.")]
        public string ServicoPrestado { get => GetProperty(() => ServicoPrestado); set => SetProperty(() => ServicoPrestado, value); }

        public decimal Quantidade { get => GetProperty(() => Quantidade); set => SetProperty(() => Quantidade, value); }

        public ISelecaoCommandParameter DocumentoReferenciadoCommandParameter
        {
            get
            {
                // A new parameter is built on each read, each time with a new blank
                // DocumentoReferenciadoDto behind the form view model. The dialog's result reaches
                // AdicionarDocumentoReferenciado through the callback.
                var selecaoCommandParameter = new SelecaoCommandParameter<DocumentoReferenciadoDto>("InformacaoDocumentoReferenciadoFichaView", AdicionarDocumentoReferenciado, true);
                selecaoCommandParameter.AdicionarParametro(nameof(InformacaoDocumentoReferenciadoViewModel),
                    new InformacaoDocumentoReferenciadoViewModel(new DocumentoReferenciadoDto()));

                return selecaoCommandParameter;
            }
        }

        /// <summary>
        /// Stores a new object holding only these five fields rather than the dialog's instance, so
        /// later edits to that instance do not reach the list.
        /// </summary>
        private void AdicionarDocumentoReferenciado(DocumentoReferenciadoDto dto)
        {
            DocumentosReferenciados.Adicionar(new DocumentoReferenciadoDto
            {
                Valor = dto.Valor,
                DataEmissao = dto.DataEmissao,
                Numero = dto.Numero,
                Serie = dto.Serie,
                Subserie = dto.Subserie
            });
        }

        public ISelecaoCommandParameter SeguroCommandParameter
        {
            get
            {
                // Built on each read like DocumentoReferenciadoCommandParameter, with a new blank
                // InformacaoSeguroDto and AdicionarSeguro as the callback.
                var selecaoCommandParameter = new SelecaoCommandParameter<InformacaoSeguroDto>("InformacaoSeguroFichaView", AdicionarSeguro, true);
                selecaoCommandParameter.AdicionarParametro(nameof(InformacaoSeguroViewModel),
                    new InformacaoSeguroViewModel(new InformacaoSeguroDto()));

                return selecaoCommandParameter;
            }
        }

        private void AdicionarSeguro(InformacaoSeguroDto dto)
        {
            // Copies only the insurer name, the responsible party and the policy into a new entry.
            Seguros.Adicionar(new InformacaoSeguroDto
            {
                NomeSeguradora = dto.NomeSeguradora,
                Responsavel = dto.Responsavel,
                Apolice = dto.Apolice,
            });
        }

        public override void ProjectedAsViewModel()
        {
            ServicoPrestado = Dto.ServicoPrestado;
            Quantidade = Dto.Quantidade;
            Seguros.Adicionar(Dto.Seguros);
            // Subscribes before the DTO's documents are added, so a selection change raised while
            // the list fills also refreshes Valid and Pendencies.
            _disposable = DocumentosReferenciados.WhenAlterouItemSelecionado.Subscribe(x => DocumentosReferenciadosAlterouItemSelecionado());
            DocumentosReferenciados.Adicionar(Dto.DocumentosReferenciados);
        }

        #region Eventos

        private void DocumentosReferenciadosAlterouItemSelecionado()
        {
            RaisePropertiesChanged(() => Valid, () => Pendencies);
        }

        #endregion

        /// <summary>
        /// Expects the full CT-e DTO rather than the sub-DTO type of the base class; any other T
        /// returns without changes. Its other-services sub-DTO must be non-null for the assignments
        /// below.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoInterno = dto as ConhecimentoTransporteEletronicoDto;
            if (dtoInterno.IsNull())
            {
                return;
            }

            dtoInterno.ConhecimentoTransporteEletronicoOutrosServicos.ServicoPrestado = ServicoPrestado;
            dtoInterno.ConhecimentoTransporteEletronicoOutrosServicos.Quantidade = Quantidade;
            // Assigns the lists' Itens as returned, with no copy made here.
            dtoInterno.ConhecimentoTransporteEletronicoOutrosServicos.Seguros = Seguros.Itens;
            dtoInterno.ConhecimentoTransporteEletronicoOutrosServicos.DocumentosReferenciados = DocumentosReferenciados.Itens;
            base.AtualizarDto(ref dtoInterno);
        }

        public ICommand<InformacaoSeguroDto> RemoverSeguroCommand { get; set; }

        public ICommand<DocumentoReferenciadoDto> RemoverDocumentoReferenciadoCommand { get; set; }

        public override bool Valid
        {
            get
            {
                var valid = base.Valid;

                // Only the subcontracting service type adds this rule. For example, Numero 0 under
                // SubcontratacaoCte makes the result false even when base.Valid is true.
                if (_tipoServico == TipoServicoCTe.SubcontratacaoCte && DocumentosReferenciados.Numero == 0)
                {
                    valid = false;
                }

                return valid;
            }
        }

        public override string[] Pendencies
        {
            get
            {
                var pendencies = base.Pendencies.ToListEmptyWhenNull();

                // Uses the same condition as Valid, so the pendency text appears exactly when this
                // rule fails.
                if (_tipoServico == TipoServicoCTe.SubcontratacaoCte && DocumentosReferenciados.Numero == 0)
                {
                    pendencies.Add("Documentos referenciados: não existem itens na lista.");
                }

                return pendencies.ToArray();
            }
        }

        /// <summary>
        /// Only TipoServico is read from the DTO. Raising both properties lets bound views refresh
        /// validation at once.
        /// </summary>
        public void CteAlterouTipoServicoCTe(ConhecimentoTransporteEletronicoDto dto)
        {
            _tipoServico = dto.TipoServico;
            RaisePropertiesChanged(() => Valid, () => Pendencies);
        }

        public override void Dispose()
        {
            // _disposable is assigned only in ProjectedAsViewModel, so Dispose expects projection
            // to have run first.
            _disposable.Dispose();
            DocumentosReferenciados.Dispose();
            Seguros.Dispose();
            base.Dispose();
        }
    }
}
