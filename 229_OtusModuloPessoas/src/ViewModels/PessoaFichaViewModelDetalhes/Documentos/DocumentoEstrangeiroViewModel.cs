/*
 * Handles a person's foreign ID document. It reuses the shared document list machinery with the
 * person's document list, an empty string list, the duplicate permission callback and the person's
 * authorizations, with IdEstrangeiro as the document type. Saving copies the foreign ID number
 * into the person DTO before the base save runs. Validation requires a document of that type in
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Pessoas;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos
{
    public class DocumentoEstrangeiroViewModel : DocumentoViewModel
    {
        #region Construtor

        public DocumentoEstrangeiroViewModel(PessoaViewModel pessoaViewModel, Func<AutorizacaoDto> permitirDocumentoDuplicado)
            : base(pessoaViewModel.ListaDocumento, new List<string> { }, permitirDocumentoDuplicado,
            pessoaViewModel.Dto.Autorizacoes, new IdEstrangeiro())
        {
        }

        #endregion

        #region Metodos

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = dto as PessoaDto;
            // A DTO that is not a PessoaDto returns here, and the base update is skipped as well.
            if (pessoaDto == null) return;
            // This runs before the base update, so the foreign ID number is already on the DTO
            // when the base logic processes the person DTO.
            pessoaDto.Estrangeiro.IdEstrangeiro = ObterNumeroDocumento<IdEstrangeiro>();
            base.AtualizarDto(ref pessoaDto);
        }

        #endregion


        #region Validacoes

        [ExcludeFromCodeCoverage]
        public override bool Valido { get { return IsLista && Dto.Any(x => HelperObject.Is<IdEstrangeiro>(x.TipoDocumento)); } }


        [ExcludeFromCodeCoverage]
        public override string[] Pendencies
        {
            get
            {
                var result = new List<string>();

                // Gives exactly one message when invalid and an empty array when valid.
                if (!Valido)
                    result.Add("O 'Id Estrangeiro' é obrigatório.");

                return result.ToArray();
            }
        }

        #endregion
    }

}
