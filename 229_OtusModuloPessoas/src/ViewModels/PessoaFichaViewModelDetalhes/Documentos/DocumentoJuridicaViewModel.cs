/*
 * Document tab of a legal-entity person record: it offers the CNPJ, Suframa and RM document types.
 * It locks or requires documents depending on the Emitente flag, the person's classification and
 * DadosSistema.IsMEI, and writes the document numbers back into PessoaDto. It listens to
 * PropertyChanged on both the person view model and the legal-entity type view model. When a
 * Selecionado property changes it re-checks the CNAE document, and after every change it
 * re-announces Valido. Dispose must run to detach those handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Pessoas;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos
{
    public class DocumentoJuridicaViewModel : DocumentoViewModel
    {
        #region Construtor

        /// <summary>
        /// The base receives the person's existing document list, its DTO collection, the
        /// duplicate-authorization callback, the person's authorizations and the three document
        /// types this tab offers.
        /// </summary>
        public DocumentoJuridicaViewModel(PessoaViewModel pessoaViewModel, TipoJuridicaViewModel tipoJuridicaViewModel, Func<AutorizacaoDto> permitirDocumentoDuplicado) : base(pessoaViewModel.ListaDocumento, pessoaViewModel.Dto.Documentos, permitirDocumentoDuplicado, pessoaViewModel.Dto.Autorizacoes, new TipoDocumento[] { new CNPJ(), new Suframa(), new RM() })
        {
            this.PessoaViewModel = pessoaViewModel;
            // Both subscriptions share one handler, so a property change on either view model
            // re-evaluates Valido.
            this.PessoaViewModel.PropertyChanged += this.OnPropertyChanged;

            this.TipoJuridicaViewModel = tipoJuridicaViewModel;
            this.TipoJuridicaViewModel.PropertyChanged += this.OnPropertyChanged;
        }

        #endregion

        #region Atributos

        /// <summary>
        /// Kept so the override rules read the current classification and the Emitente and
        /// AdministradoraCartao flags each time they are evaluated.
        /// </summary>
        protected PessoaViewModel PessoaViewModel;
        protected TipoJuridicaViewModel TipoJuridicaViewModel;

        #endregion

        #region Eventos

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Valido is raised after every property change, not only after Selecionado, so
            // bindings refresh whenever either source changes.
            this.AdicionarDocumentosEmitente(propertyChangedEventArgs.PropertyName);
            base.RaisePropertyChanged(() => this.Valido);
        }

        #endregion

        #region SubRotinas

        private void AdicionarDocumentosEmitente(string propertyName)
        {
            if (!propertyName.Equals("Selecionado"))
            {
                return;
            }

            // The sender is not inspected, so a Selecionado change from either source hands the
            // current Emitente flag to the base check for the CNAE type.
            this.ValidarDocumento<CNAE>(this.TipoJuridicaViewModel.Emitente.Selecionado);
        }

        #endregion

        #region Overrides

        protected override bool PodeAtualizar(object item)
        {
            var tipoDocumento = ((DocumentoFichaManutencaoDetalhe)item).Dto.TipoDocumento;

            // Each flag is false only in a locked case: while Emitente is selected, CNPJ and CPF
            // documents cannot be edited.
            var podeAtualizarTipoCnpj = !tipoDocumento.Is<CNPJ>() || !this.TipoJuridicaViewModel.Emitente.Selecionado;
            var podeAtualizarTipoCpf = !tipoDocumento.Is<CPF>() || !this.TipoJuridicaViewModel.Emitente.Selecionado;
            // IE is locked only when IsMEI is also true. For example, with Emitente selected,
            // IsMEI false and an IE document, the flag is true and editing stays allowed.
            var podeAtualizarTipoIe = !DadosSistema.IsMEI || !tipoDocumento.Is<IE>() || !this.TipoJuridicaViewModel.Emitente.Selecionado;

            return base.PodeAtualizar(item) && podeAtualizarTipoCnpj && podeAtualizarTipoIe && podeAtualizarTipoCpf;
        }

        protected override bool PodeRemover(object item)
        {
            var tipoDocumento = ((DocumentoFichaManutencaoDetalhe)item).Dto.TipoDocumento;

            // These are the same locks as in PodeAtualizar, applied to removal.
            var podeRemoverTipoCnpj = !tipoDocumento.Is<CNPJ>() || !this.TipoJuridicaViewModel.Emitente.Selecionado;
            var podeRemoverTipoCpf = !tipoDocumento.Is<CPF>() || !this.TipoJuridicaViewModel.Emitente.Selecionado;
            var podeRemoverTipoIe = !DadosSistema.IsMEI || !tipoDocumento.Is<IE>() || !this.TipoJuridicaViewModel.Emitente.Selecionado;

            return base.PodeRemover(item) && podeRemoverTipoCnpj && podeRemoverTipoIe && podeRemoverTipoCpf;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoa = dto as PessoaDto;
            // Any DTO other than PessoaDto is left untouched, and the base update is skipped as
            // well.
            if (pessoa == null)
            {
                return;
            }

            pessoa.Juridica.Cnpj = this.ObterNumeroDocumento<CNPJ>();
            pessoa.Juridica.Suframa = this.ObterNumeroDocumento<Suframa>();
            pessoa.Juridica.RegistroMunicipal = this.ObterNumeroDocumento<RM>();

            // CNAE goes under Juridica.Emitente, while the other three numbers go directly on
            // Juridica.
            pessoa.Juridica.Emitente.Cnae = this.ObterNumeroDocumento<CNAE>();

            // The base update runs only after the Juridica fields are filled.
            base.AtualizarDto(ref pessoa);
        }

        public override bool Valido
        {
            get
            {
                // IE is required only for the Industria or Contribuinte classifications when
                // AdministradoraCartao is not selected; in every other case this term is true.
                var deveInformarTipoIe = (this.PessoaViewModel.Classificacoes.ItemSelecionado.Is<MelriRa.Infrastructure.Crosscutting.Model.Classificacoes.Industria>() || this.PessoaViewModel.Classificacoes.ItemSelecionado.Is<MelriRa.Infrastructure.Crosscutting.Model.Classificacoes.Contribuinte>()) && !this.TipoJuridicaViewModel.AdministradoraCartao.Selecionado ? this.Dto.Any(x => x.TipoDocumento.Is<IE>()) : true;
                // With Emitente selected, RM, IE and CNAE must all be present; without Emitente
                // this term is true.
                var deveInformarTipoRm = this.TipoJuridicaViewModel.Emitente.Selecionado ? this.Dto.Any(x => x.TipoDocumento.Is<RM>()) && this.Dto.Any(x => x.TipoDocumento.Is<IE>()) && this.Dto.Any(x => x.TipoDocumento.Is<CNAE>()) : true;

                // Once Emitente is selected the last term accepts any document but still fails on
                // an empty list; without Emitente a CNPJ document is required.
                return base.IsLista && deveInformarTipoIe && deveInformarTipoRm && this.Dto.Any(x => x.TipoDocumento.Is<CNPJ>() || this.TipoJuridicaViewModel.Emitente.Selecionado);
            }
        }

        public override string[] Pendencies
        {
            get
            {
                // One message is collected per missing requirement, in the order CNPJ, IE, RM,
                // CNAE, and an empty array is returned when nothing is missing.
                var pendencies = new List<string>();
                if (!this.Dto.Any(x => x.TipoDocumento.Is<CNPJ>()) && !this.TipoJuridicaViewModel.Emitente.Selecionado)
                {
                    pendencies.Add("O 'CNPJ' é obrigatório.");
                }

                // Because && binds tighter than ||, IE is demanded for Industria, for Contribuinte
                // without AdministradoraCartao, or whenever Emitente is selected.
                var deveInformarTipoIe = this.PessoaViewModel.Classificacoes.ItemSelecionado.Is<MelriRa.Infrastructure.Crosscutting.Model.Classificacoes.Industria>() || this.PessoaViewModel.Classificacoes.ItemSelecionado.Is<MelriRa.Infrastructure.Crosscutting.Model.Classificacoes.Contribuinte>() && !this.TipoJuridicaViewModel.AdministradoraCartao.Selecionado || this.TipoJuridicaViewModel.Emitente.Selecionado;
                if (deveInformarTipoIe)
                {
                    if (!this.Dto.Any(x => x.TipoDocumento.Is<IE>()))
                    {
                        pendencies.Add("O 'IE' é obrigatório.");
                    }
                }

                // The RM and CNAE messages apply only with Emitente selected, the same condition
                // under which Valido requires those documents.
                if (this.TipoJuridicaViewModel.Emitente.Selecionado)
                {
                    if (!this.Dto.Any(x => x.TipoDocumento.Is<RM>()))
                    {
                        pendencies.Add("O 'RM' é obrigatório.");
                    }
                }

                if (this.TipoJuridicaViewModel.Emitente.Selecionado)
                {
                    if (!this.Dto.Any(x => x.TipoDocumento.Is<CNAE>()))
                    {
                        pendencies.Add("O 'CNAE' é obrigatório.");
                    }
                }

                return pendencies.ToArray();
            }
        }

        public override void Dispose()
        {
            // Detaching before base.Dispose stops both source view models from invoking the
            // handler after disposal and from keeping this instance reachable through their
            // events.
            this.PessoaViewModel.PropertyChanged -= this.OnPropertyChanged;
            this.TipoJuridicaViewModel.PropertyChanged -= this.OnPropertyChanged;
            base.Dispose();
        }

        #endregion
    }
}
