/*
 * Backs the modal (transport-mode) section of an electronic fiscal manifest editor: it loads a
 * ManifestoEletronicoDocumentoFiscalDto into bindable properties and three editable lists (freight
 * accounts, toll vouchers, seals), then writes them back in AtualizarDto. ProjectedAsViewModel
 * must run before the lists are used, because it creates them, wires their change events and
 * builds the child ContratantesViewModel and PagamentoViewModel. The add commands copy the entry
 * fields into a list item, clear the fields and toggle a focus flag after a short delay. GerarCiot
 * asks a remote service for a CIOT using a fresh DTO and writes the result into CodigoResponsavel,
 * ready to be added as a freight account.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models;
using MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Extended.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ManifestosEletronicoDocumentoFiscal.Extensions;
using Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.TiposDocumentos;
using Otus.Modulo.ManifestosEletronicoDocumentoFiscal.Views;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels {

    public class ModalViewModel : ViewModelDtoBase<ManifestoEletronicoDocumentoFiscalDto> {

        /// <summary>
        /// Filled by CarregarTiposValePedagio, which may leave some enum members out;
        /// AdicionarValePedagio reads its selected item, so the list must hold at least one entry
        /// when a voucher is added.
        /// </summary>
        public Lista<KeyValuePair<string, TipoValePedagio>> TiposValePedagio { get; set; }
            = new Lista<KeyValuePair<string, TipoValePedagio>>();

        public Lista<KeyValuePair<string, CategoriaCombinacaoVeicular>> CategoriasCombinacaoVeicular { get; set; }
            = new Lista<KeyValuePair<string, CategoriaCombinacaoVeicular>>();

        public Lista<KeyValuePair<string, TipoOperacao>> TiposOperacao { get; set; }
            = new Lista<KeyValuePair<string, TipoOperacao>>();

        /// <summary>
        /// Called by GerarCiot just before the service call, so the CIOT request uses the caller's
        /// current DTO rather than the one passed to the constructor.
        /// </summary>
        readonly Func<ManifestoEletronicoDocumentoFiscalDto> _obterDtoAtualizado;

        /// <summary>
        /// Fills every lookup list and puts each on its first item, so ItemSelecionado always has a
        /// value. ProjectedAsViewModel later moves the vehicle-category and operation-type lists to
        /// the values stored in the DTO.
        /// </summary>
        public ModalViewModel(ManifestoEletronicoDocumentoFiscalDto dto, Func<ManifestoEletronicoDocumentoFiscalDto>
        obterDtoAtualizado) : base(dto) {
            _obterDtoAtualizado = obterDtoAtualizado;
            AdicionarContaFreteCommand = new DelegateCommand(AdicionarContaFrete, PodeAdicionarContaFrete);
            RemoverContaFreteCommand = new DelegateCommand<object>(RemoverContaFrete, PodeRemoverContaFrete);
            AdicionarValePedagioCommand = new DelegateCommand(AdicionarValePedagio, PodeAdicionarValePedagio);
            RemoverValePedagioCommand = new DelegateCommand<object>(RemoverValePedagio, PodeRemoverValePedagio);
            AdicionarLacreCommand = new DelegateCommand(AdicionarLacre, PodeAdicionarLacre);
            RemoverLacreCommand = new DelegateCommand<object>(RemoverLacre, PodeRemoverLacre);

            CarregarTiposValePedagio();
            TiposValePedagio.PosicionarNoPrimeiro();

            CategoriasCombinacaoVeicular.Adicionar(HelperEnum.ObterParDeValores<CategoriaCombinacaoVeicular>());
            CategoriasCombinacaoVeicular.PosicionarNoPrimeiro();

            TiposOperacao.Adicionar(HelperEnum.ObterParDeValores<TipoOperacao>());
            TiposOperacao.PosicionarNoPrimeiro();

            GerarCiotCommand = new DelegateCommand(GerarCiot, PodeGerarCiot);
        }

        /// <summary>
        /// A freight account needs both the code and the document filled with non-whitespace text;
        /// a CIOT from GerarCiot fills the code, but the document must also be set.
        /// </summary>
        private bool PodeAdicionarContaFrete() {
            return !string.IsNullOrWhiteSpace(CodigoResponsavel) && !string.IsNullOrWhiteSpace(DocumentoResponsavel);
        }

        /// <summary>
        /// Copies the two entry fields into a new ContaFreteDto, then clears them, which also
        /// disables this command until both are typed again.
        /// </summary>
        private void AdicionarContaFrete() {
            ContasFrete.Adicionar(new ContaFreteDto {
                CodigoResponsavel = CodigoResponsavel,
                DocumentoResponsavel = DocumentoResponsavel
            });
            CodigoResponsavel = string.Empty;
            DocumentoResponsavel = string.Empty;
            // Flips the flag instead of setting it to true, so the value changes on every call and
            // SetProperty raises a change the view can react to, even if focus was requested
            // before.
            DormirAsync(100, a => FocoCodigoResponsavel = !FocoCodigoResponsavel);
        }

        public bool FocoCodigoResponsavel {
            get => GetProperty(() => FocoCodigoResponsavel);
            set => SetProperty(() => FocoCodigoResponsavel, value);
        }

        /// <summary>
        /// The remove commands get the clicked row as an object; they are enabled only when it has
        /// the list's item type, so the `as` casts in the Remover methods do not yield null.
        /// </summary>
        private bool PodeRemoverContaFrete(object arg) {
            return HelperObject.Is<ContaFreteDto>(arg);
        }

        private void RemoverContaFrete(object obj) {
            ContasFrete.Remover(obj as ContaFreteDto);
        }

        /// <summary>
        /// Copies the five entry fields into a new ValePedagioDto, clears them, resets Valor to
        /// zero and moves the voucher type back to the first entry. Resetting Valor to zero
        /// disables the command again, because PodeAdicionarValePedagio requires a value greater
        /// than zero.
        /// </summary>
        private void AdicionarValePedagio() {
            ValesPedagio
                .Adicionar(
                    new ValePedagioDto { Valor = Valor, NumeroComprovanteCompra = NumeroComprovanteCompra, CnpjFornecedor = CnpjFornecedor, DocumentoResponsavelPagamento = DocumentoResponsavelPagamento, TipoValePedagio = TiposValePedagio.ItemSelecionado.Value });
            Valor = 0;
            CnpjFornecedor = string.Empty;
            DocumentoResponsavelPagamento = string.Empty;
            NumeroComprovanteCompra = string.Empty;
            TiposValePedagio.PosicionarNoPrimeiro();
            DormirAsync(100, a => FocoCNPJValePedagio = !FocoCNPJValePedagio);
        }

        public bool FocoCNPJValePedagio {
            get => GetProperty(() => FocoCNPJValePedagio);
            set => SetProperty(() => FocoCNPJValePedagio, value);
        }

        /// <summary>
        /// Requires three non-whitespace text fields and a positive value; for example, Valor = 0
        /// or a blank supplier CNPJ keeps the add button disabled.
        /// </summary>
        private bool PodeAdicionarValePedagio() {
            return !string.IsNullOrWhiteSpace(CnpjFornecedor) &&
!string.IsNullOrWhiteSpace(DocumentoResponsavelPagamento) && !string.IsNullOrWhiteSpace(NumeroComprovanteCompra) && Valor > 0;
        }

        private void RemoverValePedagio(object obj) {
            ValesPedagio.Remover(obj as ValePedagioDto);
        }

        private bool PodeRemoverValePedagio(object arg) {
            return HelperObject.Is<ValePedagioDto>(arg);
        }

        public ContratantesViewModel ContratantesViewModel {
            get => GetProperty(() => ContratantesViewModel);
            set => SetProperty(() => ContratantesViewModel, value);
        }

        public PagamentoViewModel PagamentoViewModel {
            get => GetProperty(() => PagamentoViewModel);
            set => SetProperty(() => PagamentoViewModel, value);
        }

        private bool PodeAdicionarLacre() {
            return !string.IsNullOrWhiteSpace(Lacre);
        }

        /// <summary>
        /// Adds the seal text exactly as typed, with no trimming and no check for duplicates, then
        /// clears the field and moves focus back to the seal input.
        /// </summary>
        private void AdicionarLacre() {
            Lacres.Adicionar(Lacre);
            Lacre = string.Empty;
            DormirAsync(100, a => FocoNumeroLacre = !FocoNumeroLacre);
        }

        public bool FocoNumeroLacre {
            get => GetProperty(() => FocoNumeroLacre);
            set => SetProperty(() => FocoNumeroLacre, value);
        }

        /// <summary>
        /// Seals are plain strings, so any string argument enables removal.
        /// </summary>
        private bool PodeRemoverLacre(object arg) {
            return arg is string;
        }

        private void RemoverLacre(object obj) {
            Lacres.Remover(obj as string);
        }

        /// <summary>
        /// Builds the toll-voucher type list from the enum's name/value pairs, skipping two modal
        /// types once today's date reaches a fixed cutoff.
        /// </summary>
        private void CarregarTiposValePedagio() {
            foreach (var valorEnum in HelperEnum.ObterParDeValores<TipoValePedagio>()) {
                // Uses the local machine's current date, so the same build offers a different list
                // before and after the cutoff; a voucher already stored with a skipped type then
                // has no matching entry in this list.
                if (DateTime.Now.Date >= new DateTime(2025, 10, 01, 00, 00, 00)) {
                    if (valorEnum.Value.In(TipoValePedagio.ModalRodoviario, TipoValePedagio.ModalAquaviarioOuFerroviario)) {
                        continue;
                    }
                }
                TiposValePedagio.Adicionar(valorEnum);
            }
        }

        /// <summary>
        /// Only the responsible party's document is required here (null or empty, not whitespace,
        /// blocks it); the rest of the request data comes from _obterDtoAtualizado.
        /// </summary>
        private bool PodeGerarCiot() {
            return !string.IsNullOrEmpty(DocumentoResponsavel);
        }

        /// <summary>
        /// Runs asynchronously: the command returns at once, and the dialogs and the
        /// CodigoResponsavel update happen in the continuation when the service task completes.
        /// </summary>
        private void GerarCiot() {
            var dtoAtualizado = _obterDtoAtualizado.Invoke();
            DadosSistema.GetService().Canal<MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo.IManifestoEletronicoDocumentoFiscalModuleService, Task<Result<PefDeclaracaoOperacaoTransporteResponseDto>>>
                (service => service.GerarCiot(dtoAtualizado)).ContinueWith(task => {
                    // A failed Result shows its error message and stops, leaving CodigoResponsavel
                    // untouched.
                    if (task.Result.IsFailure) {
                        MelriRa.Infrastructure.Crosscutting.Mvvm.DialogoFactory.MostrarDialogoConfirma(task.Result.ErrorMessage, false, System.Windows.HorizontalAlignment.Center);
                        return;
                    }

                    // The service message is shown with each comma replaced by a line break, so
                    // "A,B" appears as two lines.
                    if (!task.Result.Value.Mensagem.IsNullOrEmpty()) {
                        MelriRa.Infrastructure.Crosscutting.Mvvm.DialogoFactory.MostrarDialogoConfirma(task.Result.Value.Mensagem.Replace(",", "\n"), false, System.Windows.HorizontalAlignment.Center);
                    }
                    // Filling CodigoResponsavel enables AdicionarContaFreteCommand when
                    // DocumentoResponsavel is also set, and makes Valido false until the code is
                    // added to ContasFrete or cleared.
                    CodigoResponsavel = task.Result.Value.ObterCiotCompleto();
                });
        }

        public bool FocoDocumentoContratante {
            get => GetProperty(() => FocoDocumentoContratante);
            set => SetProperty(() => FocoDocumentoContratante, value);
        }

        public string Rntrc {
            get => GetProperty(() => Rntrc);
            set => SetProperty(() => Rntrc, value);
        }

        /// <summary>
        /// Set only by ProjectedAsViewModel; until then it is null and the freight-account
        /// commands, AtualizarDto and Dispose cannot use it.
        /// </summary>
        public Lista<ContaFreteDto> ContasFrete { get; protected set; }

        /// <summary>
        /// Kept in step with ContasFrete by ContasFreteOnAlterouEvent, and first set from the DTO
        /// in ProjectedAsViewModel.
        /// </summary>
        public bool TemItensContaFrete {
            get => GetProperty(() => TemItensContaFrete);
            set => SetProperty(() => TemItensContaFrete, value);
        }

        public bool TemItensValePedagio {
            get => GetProperty(() => TemItensValePedagio);
            set => SetProperty(() => TemItensValePedagio, value);
        }

        /// <summary>
        /// Entry field for a new freight account; GerarCiot also writes the returned CIOT here.
        /// </summary>
        public string CodigoResponsavel {
            get => GetProperty(() => CodigoResponsavel);
            set => SetProperty(() => CodigoResponsavel, value);
        }

        /// <summary>
        /// Shared by the freight-account entry and CIOT generation, and mapped to the DTO's
        /// DestinatarioDocumento both when loading and when saving.
        /// </summary>
        public string DocumentoResponsavel {
            get => GetProperty(() => DocumentoResponsavel);
            set => SetProperty(() => DocumentoResponsavel, value);
        }

        public Lista<ValePedagioDto> ValesPedagio { get; set; }

        public string CnpjFornecedor {
            get => GetProperty(() => CnpjFornecedor);
            set => SetProperty(() => CnpjFornecedor, value);
        }

        public string DocumentoResponsavelPagamento {
            get => GetProperty(() => DocumentoResponsavelPagamento);
            set => SetProperty(() => DocumentoResponsavelPagamento, value);
        }

        public string NumeroComprovanteCompra {
            get => GetProperty(() => NumeroComprovanteCompra);
            set => SetProperty(() => NumeroComprovanteCompra, value);
        }

        public decimal Valor {
            get => GetProperty(() => Valor);
            set => SetProperty(() => Valor, value);
        }

        public string DocumentoContratante {
            get => GetProperty(() => DocumentoContratante);
            set => SetProperty(() => DocumentoContratante, value);
        }

        public string Lacre {
            get => GetProperty(() => Lacre);
            set => SetProperty(() => Lacre, value);
        }

        public Lista<string> Lacres { get; set; }

        public bool TemLacres {
            get => GetProperty(() => TemLacres);
            set => SetProperty(() => TemLacres, value);
        }


        public DateTime DataFimViagem {
            get => GetProperty(() => DataFimViagem);
            set => SetProperty(() => DataFimViagem, value);
        }

        public int NumeroEixosVeiculoTracao {
            get => GetProperty(() => NumeroEixosVeiculoTracao);
            set => SetProperty(() => NumeroEixosVeiculoTracao, value);
        }

        public int NumeroEixosReboque {
            get => GetProperty(() => NumeroEixosReboque);
            set => SetProperty(() => NumeroEixosReboque, value);
        }

        public int DistanciaPercorridaKm {
            get => GetProperty(() => DistanciaPercorridaKm);
            set => SetProperty(() => DistanciaPercorridaKm, value);
        }

        public bool IndicadorOperacaoTransporteAltoDesempenho {
            get => GetProperty(() => IndicadorOperacaoTransporteAltoDesempenho);
            set => SetProperty(() => IndicadorOperacaoTransporteAltoDesempenho, value);
        }

        public bool RetornoVazio {
            get => GetProperty(() => RetornoVazio);
            set => SetProperty(() => RetornoVazio, value);
        }

        public bool ComposicaoVeicular {
            get => GetProperty(() => ComposicaoVeicular);
            set => SetProperty(() => ComposicaoVeicular, value);
        }

        /// <summary>
        /// Moves the DTO into the view model. Each list is filled from the DTO before its change
        /// handler is attached, so the Tem… flags are set directly from the DTO's collections
        /// instead.
        /// </summary>
        public override void ProjectedAsViewModel() {
            ContratantesViewModel = new ContratantesViewModel(Dto);
            ContratantesViewModel.ProjectedAsViewModel();
            PagamentoViewModel = new PagamentoViewModel(Dto);
            PagamentoViewModel.ProjectedAsViewModel();
            // A blank RNTRC on the manifest falls back to the company's RNTRC, and the fallback is
            // saved back to the manifest by AtualizarDto.
            Rntrc = string.IsNullOrWhiteSpace(Dto.Rntrc) ? Dto.Empresa.Rntrc : Dto.Rntrc;
            ContasFrete = new Lista<ContaFreteDto>();
            ContasFrete.Adicionar(Dto.ContasFrete);
            ContasFrete.PosicionarNoPrimeiro();
            ContasFrete.AlterouEvent += ContasFreteOnAlterouEvent;
            TemItensContaFrete = Dto.ContasFrete.Any();
            ValesPedagio = new Lista<ValePedagioDto>();
            ValesPedagio.Adicionar(Dto.ValesPedagio);
            ValesPedagio.PosicionarNoPrimeiro();
            ValesPedagio.AlterouEvent += ValesPedagioOnAlterouEvent;
            TemItensValePedagio = Dto.ValesPedagio.Any();
            Lacres = new Lista<string>();
            Lacres.Adicionar(Dto.Lacres);
            Lacres.AlterouEvent += LacresOnAlterouEvent;
            Lacres.PosicionarNoPrimeiro();
            TemLacres = Dto.Lacres.Any();
            // If no entry matches the DTO's value, the selection stays where the constructor
            // placed it, on the first entry.
            CategoriasCombinacaoVeicular.Posicionar(x => x.Value.Equals(Dto.CategoriaCombinacaoVeicular));
            TiposOperacao.Posicionar(x => x.Value.Equals(Dto.TipoOperacao));
            DataFimViagem = Dto.DataFimViagem;
            DocumentoResponsavel = Dto.DestinatarioDocumento;
            NumeroEixosVeiculoTracao = Dto.NumeroEixosVeiculoTracao;
            NumeroEixosReboque = Dto.NumeroEixosReboque;
            DistanciaPercorridaKm = Dto.DistanciaPercorridaKm;
            IndicadorOperacaoTransporteAltoDesempenho = Dto.IndicadorOperacaoTransporteAltoDesempenho;
            RetornoVazio = Dto.RetornoVazio;
            ComposicaoVeicular = Dto.ComposicaoVeicular;
        }

        /// <summary>
        /// Writes the view model state into the manifest, then lets the contractor and payment
        /// child view models and the base class add their parts, in that order.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto) {
            // T is generic, so the value is boxed to object before the `as` cast; any other DTO
            // type gives null and the method returns without changing anything.
            var manifesto = (object)dto as ManifestoEletronicoDocumentoFiscalDto;
            if (HelperObject.IsNull(manifesto)) {
                return;
            }
            manifesto.Rntrc = Rntrc;
            // Each list is copied into a new List, so later edits in the view do not change the
            // manifest's collections.
            manifesto.ContasFrete = new List<ContaFreteDto>(ContasFrete.Itens);
            manifesto.ValesPedagio = new List<ValePedagioDto>(ValesPedagio.Itens);
            manifesto.Lacres = new List<string>(Lacres.Itens);
            manifesto.CategoriaCombinacaoVeicular = CategoriasCombinacaoVeicular.ItemSelecionado.Value;
            manifesto.TipoOperacao = TiposOperacao.ItemSelecionado.Value;
            manifesto.DataFimViagem = DataFimViagem;
            manifesto.DestinatarioDocumento = DocumentoResponsavel;
            manifesto.NumeroEixosVeiculoTracao = NumeroEixosVeiculoTracao;
            manifesto.NumeroEixosReboque = NumeroEixosReboque;
            manifesto.DistanciaPercorridaKm = DistanciaPercorridaKm;
            manifesto.IndicadorOperacaoTransporteAltoDesempenho = IndicadorOperacaoTransporteAltoDesempenho;
            manifesto.RetornoVazio = RetornoVazio;
            manifesto.ComposicaoVeicular = ComposicaoVeicular;
            // Passing the local by ref means any reassignment made by a child view model changes
            // only this local variable, not the caller's dto.
            ContratantesViewModel.AtualizarDto(ref manifesto);
            PagamentoViewModel.AtualizarDto(ref manifesto);
            base.AtualizarDto(ref manifesto);
        }

        /// <summary>
        /// Runs on every change to Lacres and sets TemLacres from the list contents it receives;
        /// the two handlers below do the same for vouchers and freight accounts.
        /// </summary>
        private void LacresOnAlterouEvent(object sender, IEnumerable<string> enumerable)
        {
            TemLacres = enumerable.Any();
        }

        private void ValesPedagioOnAlterouEvent(object sender, IEnumerable<ValePedagioDto> valePedagioDtos) {
            TemItensValePedagio = valePedagioDtos.Any();
        }

        private void ContasFreteOnAlterouEvent(object sender, IEnumerable<ContaFreteDto> contaFreteDtos) {
            TemItensContaFrete = contaFreteDtos.Any();
        }

        /// <summary>
        /// Valid only while CodigoResponsavel is null or empty, so a code that was typed or
        /// generated but not yet added as a freight account marks this section as invalid.
        /// </summary>
        public override bool Valido => string.IsNullOrEmpty(CodigoResponsavel);

        /// <summary>
        /// Detaches each change handler before disposing its list, then disposes the base; it needs
        /// the lists created by ProjectedAsViewModel.
        /// </summary>
        public override void Dispose() {
            ContasFrete.AlterouEvent -= ContasFreteOnAlterouEvent;
            ContasFrete.Dispose();
            ValesPedagio.AlterouEvent -= ValesPedagioOnAlterouEvent;
            ValesPedagio.Dispose();
            Lacres.AlterouEvent -= LacresOnAlterouEvent;
            Lacres.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Created in the constructor; the Remover commands take the clicked item as their
        /// parameter.
        /// </summary>
        public System.Windows.Input.ICommand AdicionarContaFreteCommand { get; set; }
        public System.Windows.Input.ICommand RemoverContaFreteCommand { get; set; }
        public System.Windows.Input.ICommand AdicionarValePedagioCommand { get; set; }
        public System.Windows.Input.ICommand RemoverValePedagioCommand { get; set; }
        public System.Windows.Input.ICommand AdicionarLacreCommand { get; set; }
        public System.Windows.Input.ICommand RemoverLacreCommand { get; set; }
        public System.Windows.Input.ICommand GerarCiotCommand { get; set; }
    }
}
