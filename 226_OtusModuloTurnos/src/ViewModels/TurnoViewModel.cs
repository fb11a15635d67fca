/*
 * Binds a shift (turno) record to the UI: ProjectedAsViewModel copies the TurnoDto into
 * change-notifying properties, the user edits them, and AtualizarDto writes the editable ones back
 * before the base class finishes the update. Whether the shift may be closed is worked out once,
 * at projection, from a permission check and the closed flag. The date-edit permission is checked
 * afresh on every read. The IViewModelPrincipal members give fixed list and record titles and
 * build the form over the same DTO.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Turnos.ViewModels
{
    public class TurnoViewModel : ViewModelAtivoBase<TurnoDto>, IViewModelPrincipal
    {
        public TurnoViewModel()
        {
        }

        public TurnoViewModel(TurnoDto dto) : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            DataHoraAbertura = Dto.DataHoraAbertura;
            SaldoInicial = Dto.SaldoInicial;
            Observacao = Dto.Observacao.ToStringEmptyWhenNull();
            Usuario = Dto.Usuario;
            TurnoFechado = Dto.TurnoFechado;
            TurnoConferido = Dto.TurnoConferido;

            // Both conditions must hold, so a user with the close-shift permission still gets
            // false once the DTO is closed. It is computed only here and goes stale if the
            // permission or the DTO changes, until the next projection.
            PodeFecharTurno = DadosSistema.VerificarPermissao<Turno, PermitirFecharTurno>() && !Dto.TurnoFechado;

            IsTransiente = Dto.IsTransient();
        }

        public bool IsTransiente
        {
            get { return GetProperty(() => IsTransiente); }
            set { SetProperty(() => IsTransiente, value); }
        }

        /// <summary>
        /// Only opening time, starting balance, note and active flag are written back. Usuario,
        /// TurnoFechado and TurnoConferido keep whatever the DTO already holds.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConvert = dto as TurnoDto;

            // The cast gives null when dto is not a TurnoDto. Returning here also skips
            // base.AtualizarDto, so nothing at all is updated in that case.
            if (dtoConvert.IsNull()) return;

            dtoConvert.DataHoraAbertura = DataHoraAbertura;
            dtoConvert.SaldoInicial = SaldoInicial;
            dtoConvert.Observacao = Observacao;
            dtoConvert.Ativo = Ativo;

            base.AtualizarDto(ref dto);
        }

        public bool PodeFecharTurno
        {
            get { return GetProperty(() => PodeFecharTurno); }
            set { SetProperty(() => PodeFecharTurno, value); }
        }

        public bool TurnoFechado
        {
            get { return GetProperty(() => TurnoFechado); }
            set { SetProperty(() => TurnoFechado, value); }
        }

        public bool TurnoConferido
        {
            get { return GetProperty(() => TurnoConferido); }
            set { SetProperty(() => TurnoConferido, value); }
        }

        /// <summary>
        /// Not stored: the permission is checked on every get and raises no change notice, so
        /// bindings see a new answer only when they read again.
        /// </summary>
        public bool PermitirAlterarDataHoraAberturaFechamentoTurno
        {
            get
            {
                return
                    DadosSistema.VerificarPermissao<Turno, PermitirAlterarDataHoraAberturaFechamentoTurno>();
            }
        }

        public DateTime DataHoraAbertura
        {
            get { return GetProperty(() => DataHoraAbertura); }
            set { SetProperty(() => DataHoraAbertura, value); }
        }

        public UsuarioDto Usuario
        {
            get { return GetProperty(() => Usuario); }
            set { SetProperty(() => Usuario, value); }
        }

        public decimal SaldoInicial
        {
            get { return GetProperty(() => SaldoInicial); }
            set { SetProperty(() => SaldoInicial, value); }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        public string ToTituloLista()
        {
            return "Controle de turnos";
        }

        public IFormulario CriarFormulario()
        {
            return new TurnoFormulario(Dto);
        }

        public string ToTituloFicha()
        {
            return "Abertura do turno";
        }
    }
}
