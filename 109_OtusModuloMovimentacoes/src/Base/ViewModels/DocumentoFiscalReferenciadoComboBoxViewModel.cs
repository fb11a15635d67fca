/*
 * Manages the referenced fiscal documents for one movement. The combo's options are NF-e and
 * fiscal coupon entry view models, plus a producer-rural option that an optional external callback
 * can add. Each option adds DTOs to one shared DocumentosFiscaisReferenciados list through a
 * callback. Every AlterouEvent on that list re-runs the requirement check and writes the list back
 * into the movement DTO. Dispose releases the shared list, each option and then the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    /// <summary>
    /// The items of this list are the document-type options, while DocumentosFiscaisReferenciados
    /// holds the documents actually referenced.
    /// </summary>
    public class DocumentoFiscalReferenciadoComboBoxViewModel : Lista<DocumentoFiscalReferenciadoViewModel>
    {
        /// <summary>
        /// The movement edited in place: its purpose and government operation drive the requirement
        /// check, and its DocumentosFiscaisReferenciados is overwritten on every list change.
        /// </summary>
        private readonly MovimentacaoDto _dto;
        /// <summary>
        /// Optional callback that receives true when a reference is required but none is selected.
        /// When it is null, the requirement check does nothing.
        /// </summary>
        private readonly Action<bool> _validar;

        public DocumentoFiscalReferenciadoComboBoxViewModel(MovimentacaoDto dto, Action<Action<bool, PessoaDto>> referenciarDocumentoFiscalProdutorRural = null, Action<bool> validar = null)
        {
            _dto = dto;
            _validar = validar;

            DocumentosFiscaisReferenciados = new Lista<DocumentoFiscalReferenciadoDto>();
            // The list is seeded before the handler is attached, so the initial documents never
            // pass through DocumentosFiscaisReferenciadosOnAlterouEvent.
            DocumentosFiscaisReferenciados.Adicionar(dto.DocumentosFiscaisReferenciados);
            DocumentosFiscaisReferenciados.AlterouEvent += DocumentosFiscaisReferenciadosOnAlterouEvent;

            // Registers the producer-rural toggle with the caller. This does nothing when no
            // callback was given.
            ReferenciarDocumentoFiscalProdutoRural(referenciarDocumentoFiscalProdutorRural);

            Adicionar(new DocumentoFiscalReferenciadoNFeViewModel(AdicionarChaveAcesso));
            Adicionar(new DocumentoFiscalReferenciadoCupomFiscalViewModel(AdicionarCupomFiscal));

            PosicionarNoPrimeiro();
            RemoverDocumentoFiscalReferenciadoCommand = new DelegateCommand<object>(RemoverDocumentoFiscalReferenciado);
        }

        /// <summary>
        /// Used as the coupon option's add callback. It does the same as AdicionarChaveAcesso and
        /// appends to the shared list.
        /// </summary>
        private void AdicionarCupomFiscal(DocumentoFiscalReferenciadoDto dto)
        {
            DocumentosFiscaisReferenciados.Adicionar(dto);
        }

        private void AdicionarChaveAcesso(DocumentoFiscalReferenciadoDto dto)
        {
            DocumentosFiscaisReferenciados.Adicionar(dto);
        }

        /// <summary>
        /// Revalidates first and then copies the current items back into the movement DTO, so the
        /// DTO always matches the list after a change.
        /// </summary>
        private void DocumentosFiscaisReferenciadosOnAlterouEvent(object sender, IEnumerable<DocumentoFiscalReferenciadoDto> documentoFiscalReferenciadoDtos)
        {
            RevalidarObrigatoriedade();
            _dto.DocumentosFiscaisReferenciados = DocumentosFiscaisReferenciados.Itens;
        }

        public void RevalidarObrigatoriedade()
        {
            // Example: purpose code 4 with nothing selected passes true, and code 2 with a
            // selected item passes false. Any other code with a non-Venda operation passes false.
            // FinalidadeEmissaoNfe must be non-null.
            _validar?.Invoke((_dto.FinalidadeEmissaoNfe.Codigo.Equals(4) || _dto.FinalidadeEmissaoNfe.Codigo.Equals(2) || _dto.TipoOperacaoEnteGovernamental == TipoOperacaoEnteGovernamental.Venda) && !DocumentosFiscaisReferenciados.PossuiItemSelecionado);
        }

        public Lista<DocumentoFiscalReferenciadoDto> DocumentosFiscaisReferenciados
        {
            get { return GetProperty(() => DocumentosFiscaisReferenciados); }
            set { SetProperty(() => DocumentosFiscaisReferenciados, value); }
        }

        private void ReferenciarDocumentoFiscalProdutoRural(Action<Action<bool, PessoaDto>> referenciarDocumentoFiscalProdutorRural)
        {
            if (HelperObject.IsNull(referenciarDocumentoFiscalProdutorRural))
            {
                return;
            }

            referenciarDocumentoFiscalProdutorRural(
                (podeReferenciarDocumentoFiscalProdutorRural, pessoa) =>
                {
                    // Each callback invocation first drops any existing producer option, so
                    // repeated calls leave at most one.
                    Remover(Itens.FirstOrDefault(x => HelperObject.Is<DocumentoFiscalReferenciadoProdutorRuralViewModel>(x)));

                    if (podeReferenciarDocumentoFiscalProdutorRural)
                    {
                        // The new option gets the shared referenced-document list and the person
                        // supplied by the callback.
                        Adicionar(new DocumentoFiscalReferenciadoProdutorRuralViewModel(DocumentosFiscaisReferenciados, pessoa));
                    }
                });
        }

        /// <summary>
        /// Command handler. A parameter that is null or not a DocumentoFiscalReferenciadoDto is
        /// ignored.
        /// </summary>
        private void RemoverDocumentoFiscalReferenciado(object obj)
        {
            var documentoFiscal = obj as DocumentoFiscalReferenciadoDto;
            if (HelperObject.IsNull(documentoFiscal))
            {
                return;
            }

            DocumentosFiscaisReferenciados.Remover(documentoFiscal);
        }

        /// <summary>
        /// Copies the current list into the given DTO. The reference itself is not reassigned.
        /// </summary>
        public void AtualizarDto(ref MovimentacaoDto movimentacaoDto)
        {
            movimentacaoDto.DocumentosFiscaisReferenciados = DocumentosFiscaisReferenciados.Itens;
        }

        public ICommand<object> RemoverDocumentoFiscalReferenciadoCommand { get; set; }


        /// <summary>
        /// The shared list is disposed first, then every option, then the base list.
        /// </summary>
        public override void Dispose()
        {
            DocumentosFiscaisReferenciados.Dispose();
            foreach (DocumentoFiscalReferenciadoViewModel item in Itens)
            {
                item.Dispose();
            }
            base.Dispose();
        }
    }
}
