/*
 * Edits the medicine part of a ProdutoServicoEmpresaDto. ProjectedAsViewModel builds four
 * combo-box view models from the DTO and copies the medicine's text fields into bindable
 * properties; AtualizarDto writes them all back, creating a MedicamentoDto first when the stored
 * medicine is the null-object. Validation attributes check the Ministry of Health registration
 * and, when it is exempt, demand an exemption reason; the two checks share a static field that the
 * registration setter refreshes. Changes of selected therapeutic class are re-raised as
 * AlterouClasseTerapeuticaEvent. ProjectedAsViewModel must run before AtualizarDto or Dispose,
 * since both use the combo properties it fills.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Medicamentos
{
    public class MedicamentoViewModel : ViewModelDtoBase<ProdutoServicoEmpresaDto>
    {
        /// <summary>
        /// Static, so one value is shared by every instance: the lowercased registration last set
        /// on any of them. The static validator VerificarMotivoIsencaoAnvisa reads it because it
        /// has no instance access.
        /// </summary>
        private static string _registroMinisterioSaude;

        public MedicamentoViewModel(ProdutoServicoEmpresaDto dto, bool empresaIsMatriz)
            : base(dto)
        {
            EmpresaIsMatriz = empresaIsMatriz;
        }

        /// <summary>
        /// A new parameter is built on each read; its callback stores the DCBAnvisaDto chosen in
        /// "DCBAnvisaListaView" into DenominacaoComumBrasileiraAnvisa.
        /// </summary>
        public SelecaoCommandParameter<DCBAnvisaDto> DCBAnvisaCommandParameter =>
            new SelecaoCommandParameter<DCBAnvisaDto>("DCBAnvisaListaView",
                dcbAnvisa => DenominacaoComumBrasileiraAnvisa = dcbAnvisa, true);

        public bool EmpresaIsMatriz { get; }

        /// <summary>
        /// The four combo properties stay null until ProjectedAsViewModel assigns them.
        /// </summary>
        public TipoMedicamentoComboBoxViewModel TiposMedicamento { get; set; }
        public ClasseTerapeuticaComboBoxViewModel ClassesTerapeutica { get; set; }
        public UnidadeMedidaMedicamentoComboBoxViewModel UnidadesMedida { get; set; }
        public UsoProlongadoComboBoxViewModel UsosProlongado { get; set; }

        /// <summary>
        /// Required rejects null or empty text; the custom check then accepts "ISENTO" in any
        /// letter case or any value exactly 13 characters long.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Registro no Ministério da Saúde' é obrigatório.")]
        [CustomValidation(typeof(MedicamentoViewModel), "ValidarRegistroMinisterioSaude",
            ErrorMessage = "O campo 'Registro no Ministério da Saúde' deve conter a literal 'ISENTO' ou 13 caracteres.")]
        public string RegistroMinisterioSaude
        {
            get { return GetProperty(() => RegistroMinisterioSaude); }
            set
            {
                // MostrarMotivoIsencaoAnvisa is passed as the change callback, keeping the shared
                // static field and the exemption field visibility in step with this value.
                SetProperty(() => RegistroMinisterioSaude, value,
                    MostrarMotivoIsencaoAnvisa);
            }
        }

        /// <summary>
        /// Null fails outright; otherwise the text is lowercased, so "ISENTO" and "Isento" both
        /// pass, a 13-character code passes, and "123" (length 3) fails.
        /// </summary>
        public static ValidationResult ValidarRegistroMinisterioSaude(object value, ValidationContext context)
        {
            if (value == null)
                return new ValidationResult(String.Empty);

            var registroMinisterioSaude = value.ToString().ToStringEmptyWhenNull().ToLower();

            return !registroMinisterioSaude.Equals("isento") && registroMinisterioSaude.Length != 13
                ? new ValidationResult(String.Empty)
                : ValidationResult.Success;
        }

        private void MostrarMotivoIsencaoAnvisa()
        {
            // Lowercasing lets "Isento" match below, and the result also feeds
            // VerificarMotivoIsencaoAnvisa through the shared static field.
            _registroMinisterioSaude = RegistroMinisterioSaude.ToStringEmptyWhenNull().ToLower();

            // Only ever sets the flag to true; a later non-exempt value leaves it as it was.
            if (_registroMinisterioSaude.Equals("isento"))
                MostrarCampoMotivoIsencaoAnvisa = true;
        }

        /// <summary>
        /// Required allows empty strings here, so an empty reason is rejected only by the custom
        /// check, and only when the registration is exempt.
        /// </summary>
        [Required(AllowEmptyStrings = true, ErrorMessage = "O campo 'Motivo da isenção da ANVISA' é obrigatório.")]
        [CustomValidation(typeof(MedicamentoViewModel), "VerificarMotivoIsencaoAnvisa",
            ErrorMessage = "O campo 'Motivo da isenção da ANVISA' é obrigatório.")]
        public string MotivoIsencaoAnvisa
        {
            get { return GetProperty(() => MotivoIsencaoAnvisa); }
            set { SetProperty(() => MotivoIsencaoAnvisa, value); }
        }

        /// <summary>
        /// Any reason passes unless the last stored registration is "isento"; then null or empty
        /// fails. Example: registration "ISENTO" with reason "" yields a failure, while
        /// registration of 13 characters with reason "" passes.
        /// </summary>
        public static ValidationResult VerificarMotivoIsencaoAnvisa(object value, ValidationContext context)
        {
            if (!_registroMinisterioSaude.ToStringEmptyWhenNull().Equals("isento")) return ValidationResult.Success;
            if (value == null)
                return new ValidationResult(String.Empty);

            return !string.IsNullOrEmpty(value.ToString())
                ? ValidationResult.Success
                : new ValidationResult(String.Empty);
        }

        public bool MostrarCampoMotivoIsencaoAnvisa
        {
            get { return GetProperty(() => MostrarCampoMotivoIsencaoAnvisa); }
            set { SetProperty(() => MostrarCampoMotivoIsencaoAnvisa, value); }
        }

        public string CodigoAbcFarma
        {
            get { return GetProperty(() => CodigoAbcFarma); }
            set { SetProperty(() => CodigoAbcFarma, value); }
        }

        public string CodigoGuiaDaFarmacia
        {
            get { return GetProperty(() => CodigoGuiaDaFarmacia); }
            set { SetProperty(() => CodigoGuiaDaFarmacia, value); }
        }

        public string Formula
        {
            get { return GetProperty(() => Formula); }
            set { SetProperty(() => Formula, value); }
        }

        public string Laboratorio
        {
            get { return GetProperty(() => Laboratorio); }
            set { SetProperty(() => Laboratorio, value); }
        }

        public string PrincipioAtivo
        {
            get { return GetProperty(() => PrincipioAtivo); }
            set { SetProperty(() => PrincipioAtivo, value); }
        }

        /// <summary>
        /// Set either from the stored DTO or through the DCBAnvisaCommandParameter callback.
        /// </summary>
        public DCBAnvisaDto DenominacaoComumBrasileiraAnvisa
        {
            get { return GetProperty(() => DenominacaoComumBrasileiraAnvisa); }
            set { SetProperty(() => DenominacaoComumBrasileiraAnvisa, value); }
        }

        /// <summary>
        /// ClassesTerapeutica receives the whole DTO because it inspects the stock to decide which
        /// classes to offer. The registration is assigned before the exemption reason, so the
        /// shared static field already reflects this record when the reason is set.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            TiposMedicamento = new TipoMedicamentoComboBoxViewModel(Dto.ProdutoServico.Produto.Medicamento.TipoMedicamento);
            ClassesTerapeutica = new ClasseTerapeuticaComboBoxViewModel(Dto);
            // Selection changes in the class combo are forwarded through
            // AlterouClasseTerapeuticaEvent.
            ClassesTerapeutica.AlterouItemSelecionadoEvent += ClassesTerapeuticaOnAlterouItemSelecionadoEvent;
            UnidadesMedida = new UnidadeMedidaMedicamentoComboBoxViewModel(Dto.ProdutoServico.Produto.Medicamento.UnidadeMedidaMedicamento);
            UsosProlongado = new UsoProlongadoComboBoxViewModel(Dto.ProdutoServico.Produto.Medicamento.UsoProlongado);
            RegistroMinisterioSaude = Dto.ProdutoServico.Produto.Medicamento.RegistroMinisterioSaude;
            MotivoIsencaoAnvisa = Dto.ProdutoServico.Produto.Medicamento.MotivoIsencaoAnvisa;
            CodigoAbcFarma = Dto.ProdutoServico.Produto.Medicamento.CodigoAbcFarma;
            CodigoGuiaDaFarmacia = Dto.ProdutoServico.Produto.Medicamento.CodigoGuiaDaFarmacia;
            Formula = Dto.ProdutoServico.Produto.Medicamento.Formula;
            Laboratorio = Dto.ProdutoServico.Produto.Medicamento.Laboratorio;
            PrincipioAtivo = Dto.ProdutoServico.Produto.Medicamento.PrincipioAtivo;
            DenominacaoComumBrasileiraAnvisa = Dto.ProdutoServico.Produto.Medicamento.DenominacaoComumBrasileiraAnvisa;
        }

        private void ClassesTerapeuticaOnAlterouItemSelecionadoEvent(object sender, ClasseTerapeutica classeTerapeutica)
        {
            OnAlterouClasseTerapeuticaEvent(classeTerapeutica);
        }

        /// <summary>
        /// Any DTO that is not a ProdutoServicoEmpresaDto is ignored.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var produtoServicoEmpresaDto = dto as ProdutoServicoEmpresaDto;

            if (produtoServicoEmpresaDto == null) return;

            // A null-object medicine is replaced with a new MedicamentoDto so the assignments
            // below land on a real object.
            if (produtoServicoEmpresaDto.ProdutoServico.Produto.Medicamento.Is<MedicamentoDtoNull>())
                produtoServicoEmpresaDto.ProdutoServico.Produto.Medicamento = new MedicamentoDto();

            // Each combo's Dto() builds a fresh DTO from its current selection.
            produtoServicoEmpresaDto.ProdutoServico.Produto.Medicamento.TipoMedicamento = TiposMedicamento.Dto();
            produtoServicoEmpresaDto.ProdutoServico.Produto.Medicamento.ClasseTerapeutica = ClassesTerapeutica.Dto();
            produtoServicoEmpresaDto.ProdutoServico.Produto.Medicamento.UnidadeMedidaMedicamento = UnidadesMedida.Dto();
            produtoServicoEmpresaDto.ProdutoServico.Produto.Medicamento.UsoProlongado = UsosProlongado.Dto();
            produtoServicoEmpresaDto.ProdutoServico.Produto.Medicamento.RegistroMinisterioSaude = RegistroMinisterioSaude;
            produtoServicoEmpresaDto.ProdutoServico.Produto.Medicamento.MotivoIsencaoAnvisa = MotivoIsencaoAnvisa;
            produtoServicoEmpresaDto.ProdutoServico.Produto.Medicamento.CodigoAbcFarma = CodigoAbcFarma;
            produtoServicoEmpresaDto.ProdutoServico.Produto.Medicamento.CodigoGuiaDaFarmacia = CodigoGuiaDaFarmacia;
            produtoServicoEmpresaDto.ProdutoServico.Produto.Medicamento.Formula = Formula;
            produtoServicoEmpresaDto.ProdutoServico.Produto.Medicamento.Laboratorio = Laboratorio;
            produtoServicoEmpresaDto.ProdutoServico.Produto.Medicamento.PrincipioAtivo = PrincipioAtivo;
            produtoServicoEmpresaDto.ProdutoServico.Produto.Medicamento.DenominacaoComumBrasileiraAnvisa = DenominacaoComumBrasileiraAnvisa;
            base.AtualizarDto(ref produtoServicoEmpresaDto);
        }

        public event EventHandler<ClasseTerapeutica> AlterouClasseTerapeuticaEvent; 

        protected virtual void OnAlterouClasseTerapeuticaEvent(ClasseTerapeutica e)
        {
            AlterouClasseTerapeuticaEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Disposes the four combo lists before the base; they must already exist, so
        /// ProjectedAsViewModel has to have run.
        /// </summary>
        public override void Dispose()
        {
            TiposMedicamento.Dispose();
            ClassesTerapeutica.Dispose();
            UnidadesMedida.Dispose();
            UsosProlongado.Dispose();
            base.Dispose();
        }
    }
}
