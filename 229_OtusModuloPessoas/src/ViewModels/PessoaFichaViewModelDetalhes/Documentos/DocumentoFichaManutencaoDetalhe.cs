/*
 * Maintains one document entry in a person's record, where a combo of document types decides which
 * document-specific view model edits the shared Documento. ProjectedAsViewModel builds the combo,
 * subscribes to its selection change, preselects a type and builds the first child view model.
 * Each later selection rebuilds the child through ProcessarViewModel. The registered documents,
 * the duplicate-permission delegate and the authorizations given to the constructor are handed to
 * every child. AtualizarDto, ObterAutorizacoes, Valido and Dispose read TiposDocumento and
 * ViewModel, which are only assigned in ProjectedAsViewModel, so that method has to run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos
{
    public class DocumentoFichaManutencaoDetalhe : FichaManutencaoDetalheBase<Documento>
    {
        #region Construtores

        /// <summary>
        /// The available types feed both the combo and the preselection checks. The other three
        /// fields are only passed on to each child view model built in ProcessarViewModel, and the
        /// delegate is not invoked here.
        /// </summary>
        private readonly IEnumerable<TipoDocumento> _tiposDocumentosDisponiveis;
        private readonly IEnumerable<string> _documentosCadastrados;
        private readonly Func<AutorizacaoDto> _permitirDocumentoDuplicado;
        private readonly IEnumerable<AutorizacaoDto> _autorizacoes;

        public DocumentoFichaManutencaoDetalhe(Documento item, IEnumerable<TipoDocumento> tiposDocumentosDisponiveis, IEnumerable<string> documentosCadastrados, Func<AutorizacaoDto> permitirDocumentoDuplicado, IEnumerable<AutorizacaoDto> autorizacoes)
            : base(item)
        {
            _tiposDocumentosDisponiveis = tiposDocumentosDisponiveis;
            _documentosCadastrados = documentosCadastrados;
            _permitirDocumentoDuplicado = permitirDocumentoDuplicado;
            _autorizacoes = autorizacoes;
        }

        #endregion

        #region Propriedades

        public TipoDocumentoComboBoxViewModel TiposDocumento
        {
            get { return GetProperty(() => TiposDocumento); }
            set { SetProperty(() => TiposDocumento, value); }
        }

        public DocumentoBaseViewModel ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }
        #endregion

        public override void ProjectedAsViewModel()
        {
            TiposDocumento = new TipoDocumentoComboBoxViewModel(Dto, _tiposDocumentosDisponiveis);
            TiposDocumento.AlterouItemSelecionadoEvent += TiposDocumentoOnAlterouItemSelecionadoEvent;
            PosicionarTipoDocumento();
            ProcessarViewModel(TiposDocumento.ItemSelecionado);
        }

        /// <summary>
        /// Preselects a type by fixed priority: CNPJ, then the IE group, then CPF, IdEstrangeiro
        /// and RM. Each branch needs the type both among the combo items and among the available
        /// types. The IE and CPF branches are skipped when IdEstrangeiro is available, and if
        /// nothing matches, Posicionar is not called.
        /// </summary>
        private void PosicionarTipoDocumento()
        {
            if (TiposDocumento.Itens.OfType<CNPJ>().Any() && _tiposDocumentosDisponiveis.OfType<CNPJ>().Any())
            {
                TiposDocumento.Posicionar(a => a is CNPJ);
            }

            else if (TiposDocumento.Itens.OfType<IE>().Any() && _tiposDocumentosDisponiveis.OfType<IE>().Any() && !_tiposDocumentosDisponiveis.OfType<IdEstrangeiro>().Any())
            {
                // Example: IE, CPF and RG available with CPF in the combo selects CPF. IE and CPF
                // available without RG selects IE. IE and RG available without CPF, with RG in the
                // combo, selects RG.
                if (_tiposDocumentosDisponiveis.OfType<CPF>().Any() && TiposDocumento.Itens.OfType<IE>().Any())
                {
                    if (_tiposDocumentosDisponiveis.OfType<RG>().Any() && TiposDocumento.Itens.OfType<CPF>().Any())
                    {
                        TiposDocumento.Posicionar(a => a is CPF);
                    }
                    else
                    {
                        TiposDocumento.Posicionar(a => a is IE);
                    }
                }
                else if (_tiposDocumentosDisponiveis.OfType<RG>().Any() && TiposDocumento.Itens.OfType<RG>().Any())
                {
                    TiposDocumento.Posicionar(a => a is RG);
                }
                else
                {
                    TiposDocumento.Posicionar(a => a is IE);
                }
            }

            else if (TiposDocumento.Itens.OfType<CPF>().Any() && _tiposDocumentosDisponiveis.OfType<CPF>().Any() && !_tiposDocumentosDisponiveis.OfType<IdEstrangeiro>().Any())
            {
                TiposDocumento.Posicionar(a => a is CPF);
            }

            else if (TiposDocumento.Itens.OfType<IdEstrangeiro>().Any() && _tiposDocumentosDisponiveis.OfType<IdEstrangeiro>().Any())
            {
                TiposDocumento.Posicionar(a => a is IdEstrangeiro);
            }
            else if (TiposDocumento.Itens.OfType<RM>().Any() && _tiposDocumentosDisponiveis.OfType<RM>().Any())
            {
                TiposDocumento.Posicionar(a => a is RM);
            }
        }

        #region Eventos

        private void TiposDocumentoOnAlterouItemSelecionadoEvent(object sender, TipoDocumento tipoDocumento)
        {
            ProcessarViewModel(tipoDocumento);
        }

        #endregion

        private void ProcessarViewModel(TipoDocumento tipoDocumento)
        {
            // The type is stored on Dto before the new view model is created from it. Every
            // selection change replaces the current child with a fresh one, and the cast throws if
            // the type's ViewModel does not derive from DocumentoBaseViewModel.
            Dto.TipoDocumento = tipoDocumento;
            ViewModel = (DocumentoBaseViewModel)Activator.CreateInstance(tipoDocumento.ViewModel, Dto);
            ViewModel.SetarDocumentos(_documentosCadastrados);
            ViewModel.SetarPermitirDocumentoDuplicado(_permitirDocumentoDuplicado);
            ViewModel.SetarAutorizacoes(_autorizacoes);
            ((ViewModelBase<Documento>)ViewModel).ProjectedAsViewModel();
        }

        /// <summary>
        /// Anything that is not a Documento is left untouched. Otherwise the selected type is
        /// written first, then the child view model fills its own fields, and then the base class
        /// runs on the same instance.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var doc = dto as Documento;
            if (doc.IsNull()) return;

            doc.TipoDocumento = TiposDocumento.ItemSelecionado;

            ViewModel.AtualizarDto(ref doc);
            base.AtualizarDto(ref doc);
        }
        /// <summary>
        /// Delegates to the current child view model, so the result depends on the selected type.
        /// </summary>
        public IEnumerable<AutorizacaoDto> ObterAutorizacoes()
        {
            return ViewModel.ObterAutorizacoes();
        }
        /// <summary>
        /// Valid only when both this detail and the current child view model are valid.
        /// </summary>
        public override bool Valido
        {
            get { return base.Valido && ((ViewModelValidationBase)this.ViewModel).Valido; }
        }
        #region Dispose

        /// <summary>
        /// Unsubscribing keeps the combo from calling back into this instance after disposal. The
        /// combo and the child are disposed before the base class.
        /// </summary>
        public override void Dispose()
        {
            TiposDocumento.AlterouItemSelecionadoEvent -= TiposDocumentoOnAlterouItemSelecionadoEvent;
            (TiposDocumento as ViewModelValidationBase).Dispose();
            (ViewModel as ViewModelValidationBase).Dispose();
            base.Dispose();
        }
        #endregion
    }

}
