/*
 * Captures a rural producer's invoice as a referenced fiscal document and appends it to a list
 * supplied by the caller. The constructor keeps that list and the producer, wires
 * AdicionarMovimentacaoProdutorCommand, and fills the form from the producer's data through
 * ProjectedAsPartialViewModel. Each run of the command builds a DocumentoFiscalReferenciadoDto
 * from the current fields, adds it to the shared list and refills the form, so several notes can
 * be entered one after another. Codigo 2 and the Descricao identify this kind of referenced
 * document to the base class.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class DocumentoFiscalReferenciadoProdutorRuralViewModel : DocumentoFiscalReferenciadoViewModel
    {
        /// <summary>
        /// The list belongs to the caller. Additions made here show up in the caller's collection,
        /// and Dispose leaves it untouched.
        /// </summary>
        private readonly Lista<DocumentoFiscalReferenciadoDto> _documentosFiscaisReferenciados;
        private readonly PessoaDto _pessoa;

        public DocumentoFiscalReferenciadoProdutorRuralViewModel(Lista<DocumentoFiscalReferenciadoDto> documentosFiscaisReferenciados, PessoaDto pessoa)
        {
            _documentosFiscaisReferenciados = documentosFiscaisReferenciados;
            _pessoa = pessoa;
            // PodeAdicionarMovimentacaoProdutor is the can-execute predicate, so the command stays
            // disabled until the required fields are filled.
            AdicionarMovimentacaoProdutorCommand = new DelegateCommand(AdicionarMovimentacaoProdutor, PodeAdicionarMovimentacaoProdutor);
            ProjectedAsPartialViewModel();
        }

        #region Propriedades

        public override int Codigo
        {
            get { return 2; }
        }

        public override string Descricao
        {
            get { return "Nota fiscal de produtor rural"; }
        }

        #endregion

        #region Métodos

        private void ProjectedAsPartialViewModel()
        {
            // Reads EnderecoPrincipal.Municipio.UF and Ie.Numero from the producer, so those
            // objects must be non-null.
            UfProdutor = _pessoa.EnderecoPrincipal.Municipio.UF;
            // When the cleaned CpfCnpj is exactly 11 characters long, the formatted value goes to
            // CpfProdutor; any other length goes to CnpjProdutor. Because the producer never
            // changes, later re-projections take the same branch.
            if (_pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length == 11)
                CpfProdutor = _pessoa.CpfCnpjFormatado;
            else
                CnpjProdutor = _pessoa.CpfCnpjFormatado;
            // An empty state registration is shown as "ISENTO".
            InscricaoEstadualProdutor = string.IsNullOrEmpty(_pessoa.Ie.Numero) ? "ISENTO" : _pessoa.Ie.Numero;
            MesAnoEmissao = DateTime.Today;
            // A new model list is built on every call. It has two options, Codigo 1 shown as "01"
            // and Codigo 6 shown as "04", with the first preselected.
            ModeloNotaProdutor = new Lista<CodigoDescricaoDto>();
            ModeloNotaProdutor.Adicionar(new CodigoDescricaoDto { Codigo = 1, Descricao = "01" });
            ModeloNotaProdutor.Adicionar(new CodigoDescricaoDto { Codigo = 6, Descricao = "04" });
            ModeloNotaProdutor.PosicionarNoPrimeiro();
            MesAnoEmissao = DateTime.Today;
            SerieNotaProdutor = string.Empty;
            NumeroNotaProdutor = 0;
            ChaveAcessoCte = string.Empty;
            // Zero or negative Funrural percentages from the producer become 0.
            PercentualFunrural = _pessoa.PercentualFunrural > 0 ? _pessoa.PercentualFunrural : 0;
        }

        private void AdicionarMovimentacaoProdutor()
        {
            // Null strings become empty through ToStringOrEmpty. The Modelo takes Codigo from the
            // selected option and Modelo from its Descricao; for example, choosing the second
            // option gives Codigo 6 and Modelo "04".
            var notaProdutor = new DocumentoFiscalReferenciadoDto
                                   {
                                       Uf = UfProdutor,
                                       DataEmissao = MesAnoEmissao,
                                       Cnpj = CnpjProdutor.ToStringOrEmpty(),
                                       Cpf = CpfProdutor.ToStringOrEmpty(),
                                       Ie = string.IsNullOrEmpty(InscricaoEstadualProdutor) ? "ISENTO" : InscricaoEstadualProdutor.ToStringOrEmpty(),
                                       Serie = SerieNotaProdutor.ToStringOrEmpty(),
                                       Numero = NumeroNotaProdutor.ToStringOrEmpty(),
                                       ChaveAcessoCte = ChaveAcessoCte.ToStringOrEmpty(),
                                       Modelo = new ModeloDocumentoFiscalDto
                                                    {
                                                        Descricao = "Nota Fiscal de Produtor",
                                                        Codigo = ModeloNotaProdutor.ItemSelecionado.Codigo,
                                                        Modelo = ModeloNotaProdutor.ItemSelecionado.Descricao
                                                    },
                                       PercentualFunrural = PercentualFunrural
                                   };

            // Appends to the caller's list. Nothing here checks for a note that was already added.
            _documentosFiscaisReferenciados.Adicionar(notaProdutor);
            // Resets the form to the producer defaults after adding. Series, number and CT-e key
            // are cleared, the date returns to today and the model returns to the first option.
            ProjectedAsPartialViewModel();
        }

        private bool PodeAdicionarMovimentacaoProdutor()
        {
            // Reads UfProdutor.CodigoIbge, so UfProdutor must be set. The command also needs a
            // non-empty state registration, a non-empty series, and at least one of CNPJ or CPF.
            return !string.IsNullOrEmpty(UfProdutor.CodigoIbge.ToString()) &&
                !string.IsNullOrEmpty(MesAnoEmissao.ToString(CultureInfo.InvariantCulture)) &&
                !string.IsNullOrEmpty(InscricaoEstadualProdutor) &&
                !string.IsNullOrEmpty(SerieNotaProdutor) &&
                !string.IsNullOrEmpty(NumeroNotaProdutor.ToString()) &&
                (!string.IsNullOrEmpty(CnpjProdutor) || !string.IsNullOrEmpty(CpfProdutor));
        }

        #endregion

        #region Comandos

        public ICommand AdicionarMovimentacaoProdutorCommand { get; set; }

        public SelecaoCommandParameter<UFDto> UfCommandParameter
        {
            get
            {
                // A new parameter is built on each read. Its callback assigns the UFDto chosen in
                // "UFListaView" to UfProdutor.
                return new SelecaoCommandParameter<UFDto>("UFListaView", m => UfProdutor = m, true);
            }
        }

        #endregion

        #region Propriedades relacionadas ao documento produtor

        public UFDto UfProdutor
        {
            get { return GetProperty(() => UfProdutor); }
            set { SetProperty(() => UfProdutor, value); }
        }

        public DateTime MesAnoEmissao
        {
            get { return GetProperty(() => MesAnoEmissao); }
            set { SetProperty(() => MesAnoEmissao, value); }
        }

        public string CpfProdutor
        {
            get { return GetProperty(() => CpfProdutor); }
            set { SetProperty(() => CpfProdutor, value); }
        }

        public string CnpjProdutor
        {
            get { return GetProperty(() => CnpjProdutor); }
            set { SetProperty(() => CnpjProdutor, value); }
        }

        /// <summary>
        /// With AllowEmptyStrings false, an empty string fails validation just as null does.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo Inscrição estadual é obrigatório.")]
        public string InscricaoEstadualProdutor
        {
            get { return GetProperty(() => InscricaoEstadualProdutor); }
            set { SetProperty(() => InscricaoEstadualProdutor, value); }
        }

        /// <summary>
        /// The 0 set during projection fails this range check until the user enters a positive
        /// number.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "O 'Número da nota' deve ser maio que zero.")]
        public int NumeroNotaProdutor
        {
            get { return GetProperty(() => NumeroNotaProdutor); }
            set { SetProperty(() => NumeroNotaProdutor, value); }
        }

        public Lista<CodigoDescricaoDto> ModeloNotaProdutor
        {
            get { return GetProperty(() => ModeloNotaProdutor); }
            set { SetProperty(() => ModeloNotaProdutor, value); }
        }

        public string SerieNotaProdutor
        {
            get { return GetProperty(() => SerieNotaProdutor); }
            set { SetProperty(() => SerieNotaProdutor, value); }
        }

        public string ChaveAcessoCte
        {
            get { return GetProperty(() => ChaveAcessoCte); }
            set { SetProperty(() => ChaveAcessoCte, value); }
        }

        public decimal PercentualFunrural
        {
            get { return GetProperty(() => PercentualFunrural); }
            set { SetProperty(() => PercentualFunrural, value); }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clears and drops the model list before base disposal. The caller's document list is not
        /// affected.
        /// </summary>
        public override void Dispose()
        {
            AdicionarMovimentacaoProdutorCommand = null;
            ModeloNotaProdutor.Limpar();
            ModeloNotaProdutor = null;
            base.Dispose();
        }

        #endregion
    }
}
