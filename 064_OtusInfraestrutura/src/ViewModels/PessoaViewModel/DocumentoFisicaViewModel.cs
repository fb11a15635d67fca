/*
 * Document view model for a natural person: CPF in Documento, plus RG and a flag that hides the
 * RG. A change of Documento can trigger a yes/no dialog asking whether to update the customer's
 * registration, and the answer is kept in _atualizarCpf. AtualizarDto then copies the CPF, that
 * flag and the RG into the PessoaDto before the base classes add Ie and CpfCnpj.
 */
using System.ComponentModel.DataAnnotations;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.PessoaViewModel
{
    public class DocumentoFisicaViewModel: DocumentoBaseViewModel
    {
        /// <summary>
        /// Holds the answer of the latest dialog. It stays false until a dialog is answered Yes,
        /// and each later dialog overwrites it.
        /// </summary>
        private bool _atualizarCpf;
        private readonly bool _solicitarAtualizarCpf;


        public DocumentoFisicaViewModel(string documento, bool consumidorReservadoSistema, string ie, string rg, bool solicitarAtualizarCpf = false, bool esconderRg = false) : 
            base(documento, consumidorReservadoSistema, ie)
        {
            Rg = rg;
            _solicitarAtualizarCpf = solicitarAtualizarCpf;
            EsconderRg = esconderRg;
        }

        [Cpf(ErrorMessage = "O campo 'CPF' é obrigatório.")]
        public override string Documento
        {
            get { return GetProperty(() => Documento); }
            // SolicitarAtualizarCadastro is passed as the SetProperty callback. When the base
            // constructor assigns Documento, _solicitarAtualizarCpf is still false, because the
            // derived constructor body runs later, so no dialog can appear during construction.
            set { SetProperty(() => Documento, value, SolicitarAtualizarCadastro); }
        }

        private void SolicitarAtualizarCadastro()
        {
            // The dialog is shown only when asking is enabled, the current Documento is null or
            // whitespace, and the person is not the system-reserved consumer. Otherwise the
            // earlier answer is kept.
            if (!_solicitarAtualizarCpf || !string.IsNullOrWhiteSpace(Documento) || ConsumidorReservadoSistema)
            {
                return;
            }

            _atualizarCpf = DialogoFactory.MostrarDialogoSimNao("Deseja atualizar o cadastro deste cliente com o CPF informado?",
                false, horizontalAlignment: HorizontalAlignment.Center) == MessageBoxResult.Yes;
        }
        
        public string Rg
        {
            get { return GetProperty(() => Rg); }
            set { SetProperty(() => Rg, value); }
        }

        public bool EsconderRg { get; }

        public override PessoaDto AtualizarDto(PessoaDto pessoaDto)
        {
            pessoaDto.Cpf = Documento;
            pessoaDto.Fisica.AtualizarCpf = _atualizarCpf;

            // A null-object RG is replaced by a real RGDto so that Numero can be assigned. This
            // requires pessoaDto.Fisica to be non-null.
            if (pessoaDto.Fisica.Rg.Is<RGDtoNull>())
            {
                pessoaDto.Fisica.Rg = new RGDto();
            }

            pessoaDto.Fisica.Rg.Numero = Rg;

            return base.AtualizarDto(pessoaDto);
        }
    }
}
