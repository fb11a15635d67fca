/*
 * Edits one import declaration for an inbound electronic invoice. ProjectedAsViewModel copies a
 * DeclaracaoImportacaoDto into bindable properties and builds the option lists. The user then
 * edits the fields and builds the Adicoes rows through the add and remove commands, and
 * AtualizarDto writes everything back into a dto. One text field holds the buyer's document as
 * either CPF or CNPJ: the TipoDocumento selection sets its input mask and clears it on each
 * change. The record is valid only when base validation passes and at least one addition exists.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.TiposIntermedio;
using MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalEletronicaEntrada.DeclaracaoImportacao
{
    public class DeclaracaoImportacaoFichaManutencaoDetalhe : FichaManutencaoDetalheBase<DeclaracaoImportacaoDto>
    {
        #region Construtor

        /// <summary>
        /// Ties the add command to PodeAdicionarAdicao, so adding is enabled only while the pending
        /// addition fields are filled. The remove command takes the row to drop as its parameter.
        /// </summary>
        public DeclaracaoImportacaoFichaManutencaoDetalhe(DeclaracaoImportacaoDto dto) : base(dto)
        {
            AdicionarAdicaoCommand = new DelegateCommand(AdicionarAdicao, PodeAdicionarAdicao);
            RemoverAdicaoCommand = new DelegateCommand<AdicaoDto>(RemoverAdicao);
        }

        #endregion

        #region Eventos

        /// <summary>
        /// ProjectedAsViewModel subscribes this handler. Each change of the selected document type
        /// resets the mask and empties the typed document.
        /// </summary>
        void TipoDocumentoOnAlterouItemSelecionadoEvent(object sender, CodigoDescricaoDto codigoDescricaoDto)
        {
            PreencherMascara(codigoDescricaoDto.Codigo);
        }

        #endregion

        /// <summary>
        /// Code 1 is the CPF option built in ProjectedAsViewModel and gets the 11-digit mask. Any
        /// other code, including 0 for CNPJ, gets the 14-position mask. The document is cleared
        /// first so that text typed for one type is not kept under the other type's mask.
        /// </summary>
        public void PreencherMascara(int tipoDocumento)
        {
            DocumentoAdiquirenteEncomendante = string.Empty;

            if (tipoDocumento == 1)
                Mascara = "000.000.000-00";
            else
                Mascara = "AA.AAA.AAA/AAAA-AA";
        }

        #region Propriedades

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Número' é obrigatório.")]
        public string Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public DateTime Data
        {
            get { return GetProperty(() => Data); }
            set { SetProperty(() => Data, value); }
        }

        public DateTime DataDesembaraco
        {
            get { return GetProperty(() => DataDesembaraco); }
            set { SetProperty(() => DataDesembaraco, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Local de desembaraço' é obrigatório.")]
        public string LocalDesembaraco
        {
            get { return GetProperty(() => LocalDesembaraco); }
            set { SetProperty(() => LocalDesembaraco, value); }
        }

        /// <summary>
        /// A new parameter is built on every read. The selection opened under the "UFListaView"
        /// name passes the chosen UF to the callback, which stores it in Uf.
        /// </summary>
        public SelecaoCommandParameter<UFDto> UFCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<UFDto>("UFListaView",
                    uf =>
                    {
                        Uf = uf;
                    }, true);
            }
        }

        public SelecaoCommandParameter<UFDto> UfAdquirenteEncomendanteCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<UFDto>("UFListaView",
                    uf =>
                    {
                        UfAdquirenteEncomendante = uf;
                    }, true);
            }
        }

        public UFDto Uf
        {
            get { return GetProperty(() => Uf); }
            set
            {
                // Also raises a change for UfSigla. That computed property stores nothing itself,
                // and its Required check must be re-run whenever Uf changes.
                SetProperty(() => Uf, value, () => RaisePropertyChanged(() => UfSigla));
            }
        }

        /// <summary>
        /// Gives an empty string when Uf is null or of type UFDtoNull, so the Required rule reports
        /// the UF as missing in both cases.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'UF' é obrigatório.")]
        public string UfSigla => !Uf.IsNull() && !Uf.Is<UFDtoNull>() ? Uf.Sigla : string.Empty;

        public Lista<CodigoDescricaoDto> OpcoesViaTransporte
        {
            get { return GetProperty(() => OpcoesViaTransporte); }
            set { SetProperty(() => OpcoesViaTransporte, value); }
        }

        public decimal ValorAdicionalFreteMarinhaMercante
        {
            get { return GetProperty(() => ValorAdicionalFreteMarinhaMercante); }
            set { SetProperty(() => ValorAdicionalFreteMarinhaMercante, value); }
        }

        public Lista<CodigoDescricaoDto> OpcoesTipoIntermedio
        {
            get { return GetProperty(() => OpcoesTipoIntermedio); }
            set { SetProperty(() => OpcoesTipoIntermedio, value); }
        }

        public string Mascara
        {
            get { return GetProperty(() => Mascara); }
            set { SetProperty(() => Mascara, value); }
        }

        public Lista<CodigoDescricaoDto> TipoDocumento
        {
            get { return GetProperty(() => TipoDocumento); }
            set { SetProperty(() => TipoDocumento, value); }
        }

        public string DocumentoAdiquirenteEncomendante
        {
            get { return GetProperty(() => DocumentoAdiquirenteEncomendante); }
            set { SetProperty(() => DocumentoAdiquirenteEncomendante, value); }
        }

        public UFDto UfAdquirenteEncomendante
        {
            get { return GetProperty(() => UfAdquirenteEncomendante); }
            set { SetProperty(() => UfAdquirenteEncomendante, value); }
        }

        public Lista<AdicaoDto> Adicoes
        {
            get { return GetProperty(() => Adicoes); }
            set { SetProperty(() => Adicoes, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Código do exportador' é obrigatório.")]
        public string CodigoExportador
        {
            get { return GetProperty(() => CodigoExportador); }
            set { SetProperty(() => CodigoExportador, value); }
        }

        public int NumeroAdicao
        {
            get { return GetProperty(() => NumeroAdicao); }
            set { SetProperty(() => NumeroAdicao, value); }
        }

        public int SequenciaAdicao
        {
            get { return GetProperty(() => SequenciaAdicao); }
            set { SetProperty(() => SequenciaAdicao, value); }
        }

        public string CodigoFabricante
        {
            get { return GetProperty(() => CodigoFabricante); }
            set { SetProperty(() => CodigoFabricante, value); }
        }

        public decimal ValorDesconto
        {
            get { return GetProperty(() => ValorDesconto); }
            set { SetProperty(() => ValorDesconto, value); }
        }

        public string NumeroDrawback
        {
            get { return GetProperty(() => NumeroDrawback); }
            set { SetProperty(() => NumeroDrawback, value); }
        }

        public ICommand AdicionarAdicaoCommand { get; set; }
        public ICommand RemoverAdicaoCommand { get; set; }

        #endregion

        #region Métodos
        
        private void RemoverAdicao(AdicaoDto adicao)
        {
            Adicoes.Remover(adicao);
        }

        /// <summary>
        /// Copies the five pending fields into a new AdicaoDto row, then clears them so the next
        /// addition starts blank. The command's CanExecute has already required a positive number
        /// and sequence and a manufacturer code.
        /// </summary>
        private void AdicionarAdicao()
        {
            Adicoes.Adicionar(new AdicaoDto
            {
                Numero = NumeroAdicao,
                CodigoFabricante = CodigoFabricante,
                NumeroDrawback = NumeroDrawback,
                Sequencia = SequenciaAdicao,
                ValorDesconto = ValorDesconto,
            });
            LimparCamposAdicao();
        }

        /// <summary>
        /// Example: NumeroAdicao 3, SequenciaAdicao 0 and CodigoFabricante "X" give false, because
        /// the sequence is not positive. The drawback number and the discount are not checked here.
        /// </summary>
        private bool PodeAdicionarAdicao()
        {
            return 
                NumeroAdicao > 0 &&
                SequenciaAdicao > 0 &&
                !string.IsNullOrEmpty(CodigoFabricante);
        }

        private void LimparCamposAdicao()
        {
            NumeroAdicao = 0;
            SequenciaAdicao = 0;
            CodigoFabricante = string.Empty;
            NumeroDrawback = string.Empty;
            ValorDesconto = decimal.Zero;
            // Flipping FocoNumeroAdicao, instead of assigning true, makes the new value differ
            // from the old one on every call, so a change notification is raised each time. The
            // toggle is handed to DormirAsync with 50 rather than run inline.
            DormirAsync(50, a => FocoNumeroAdicao = !FocoNumeroAdicao);
        }

        public bool FocoNumeroAdicao
        {
            get { return GetProperty(() => FocoNumeroAdicao); }
            set
            {
                SetProperty(() => FocoNumeroAdicao, value);
            }
        }

        /// <summary>
        /// Adds a rule the attributes cannot express: a declaration with an empty Adicoes list is
        /// invalid even when every required field is filled.
        /// </summary>
        public override bool Valido
        {
            get { return base.Valido && Adicoes.Itens.Any(); }
        }

        public override void ProjectedAsViewModel()
        {
            Numero = Dto.Numero;
            Data = Dto.Data;
            DataDesembaraco = Dto.DataDesembaraco;
            LocalDesembaraco = Dto.LocalDesembaraco;
            Uf = Dto.Uf;
            ValorAdicionalFreteMarinhaMercante = Dto.ValorAdicionalFreteMarinhaMercante;

            // Codes 0 and 1 are the values PreencherMascara tests. The order matters: the CPF
            // check below selects the last item when a CPF is stored and the first item otherwise.
            TipoDocumento = new Lista<CodigoDescricaoDto>();
            TipoDocumento.Adicionar(new CodigoDescricaoDto() { Codigo = 0, Descricao = "CNPJ" });
            TipoDocumento.Adicionar(new CodigoDescricaoDto() { Codigo = 1, Descricao = "CPF" });

            // The subscription is made before the positioning below, so that selection may already
            // reach the handler.
            TipoDocumento.AlterouItemSelecionadoEvent += TipoDocumentoOnAlterouItemSelecionadoEvent;

            if (HelperString.IsNullOrEmpty(Dto.CpfAdquirenteEncomendante))
                TipoDocumento.PosicionarNoPrimeiro();
            else
                TipoDocumento.PosicionarNoUltimo();

            // PreencherMascara empties the document, so the stored value is assigned only after
            // this call; assigning it earlier would lose it.
            PreencherMascara(TipoDocumento.ItemSelecionado.Codigo);

            // A stored CPF takes precedence; otherwise the CNPJ is shown, and it may itself be
            // empty.
            DocumentoAdiquirenteEncomendante = HelperString.IsNullOrEmpty(Dto.CpfAdquirenteEncomendante) ? Dto.CnpjAdquirenteEncomendante : Dto.CpfAdquirenteEncomendante;
            
            UfAdquirenteEncomendante = Dto.UfAdquirenteEncomendante;
            CodigoExportador = Dto.CodigoExportador;

            OpcoesViaTransporte = new Lista<CodigoDescricaoDto>();
            OpcoesViaTransporte.Adicionar(TiposViaTransporte.Dados.Select(CriarCodigoDescricao));
            // Selects the option whose code matches the stored transport type. If the selection is
            // still null afterwards, the first option is chosen.
            OpcoesViaTransporte.Posicionar(t => t.Codigo == Dto.TipoViaTransporte.Codigo);
            if (OpcoesViaTransporte.ItemSelecionado.IsNull())
                OpcoesViaTransporte.PosicionarNoPrimeiro();

            OpcoesTipoIntermedio = new Lista<CodigoDescricaoDto>();
            OpcoesTipoIntermedio.Adicionar(TiposIntermedio.Dados.Select(CriarCodigoDescricao));
            // Uses the same code matching and first-option fallback as the transport type list.
            OpcoesTipoIntermedio.Posicionar(t => t.Codigo == Dto.TipoIntermedio.Codigo);
            if (OpcoesTipoIntermedio.ItemSelecionado.IsNull())
                OpcoesTipoIntermedio.PosicionarNoPrimeiro();

            Adicoes = new Lista<AdicaoDto>();
            Adicoes.Adicionar(Dto.Adicoes);
        }

        private CodigoDescricaoDto CriarCodigoDescricao(CodigoDescricao codigoDescricao)
        {
            return new CodigoDescricaoDto
            {
                Codigo = codigoDescricao.Codigo,
                Descricao = codigoDescricao.Descricao
            };
        }

        /// <summary>
        /// Returns without changes when the given dto is not a DeclaracaoImportacaoDto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var declaracaoImportacaoDto = dto as DeclaracaoImportacaoDto;
            if(declaracaoImportacaoDto == null)
                return;

            declaracaoImportacaoDto.Numero = Numero;
            declaracaoImportacaoDto.Data = Data;
            declaracaoImportacaoDto.LocalDesembaraco = LocalDesembaraco;
            declaracaoImportacaoDto.Uf = Uf;
            declaracaoImportacaoDto.DataDesembaraco = DataDesembaraco;
            declaracaoImportacaoDto.TipoViaTransporte = OpcoesViaTransporte.ItemSelecionado;
            declaracaoImportacaoDto.ValorAdicionalFreteMarinhaMercante = ValorAdicionalFreteMarinhaMercante;
            declaracaoImportacaoDto.TipoIntermedio = OpcoesTipoIntermedio.ItemSelecionado;
            // The single document field is split back into two dto fields by length. The
            // RemoveCaracteresAlfanumerico result goes to the CNPJ field only if it has 14
            // characters, and the ApenasNumeros result goes to the CPF field only if it has 11.
            // Any other length leaves the field empty. For example, 11 digits fill the CPF field
            // only.
            declaracaoImportacaoDto.CnpjAdquirenteEncomendante = HelperString.RemoveCaracteresAlfanumerico(DocumentoAdiquirenteEncomendante).Length.Equals(14) ?
                                                                            HelperString.RemoveCaracteresAlfanumerico(DocumentoAdiquirenteEncomendante) : string.Empty;
            declaracaoImportacaoDto.CpfAdquirenteEncomendante = HelperString.ApenasNumeros(DocumentoAdiquirenteEncomendante).Length.Equals(11) ?
                                                                                    HelperString.ApenasNumeros(DocumentoAdiquirenteEncomendante) : string.Empty;
            declaracaoImportacaoDto.UfAdquirenteEncomendante = UfAdquirenteEncomendante;
            declaracaoImportacaoDto.CodigoExportador = CodigoExportador;
            // Hands over Adicoes.Itens directly; this method makes no copy.
            declaracaoImportacaoDto.Adicoes = Adicoes.Itens;
            base.AtualizarDto(ref declaracaoImportacaoDto); 
        }
        #endregion
    }
}
