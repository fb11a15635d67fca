/*
 * Aggregates the physical-person roles of a person form into one view model. The constructor
 * builds a child view model for each role from the PessoaDto's Fisica section and wires their
 * events; the industry collaborator is built only when DadosSistema.Sistema is
 * AdministradorIndustria. Projection, DTO updates, pending messages, validity and disposal are
 * each fanned out to the children, so a role added here must be added to all of these.
 * ColaboradorIndustria stays null outside the industry system, which is why several members test
 * it or use the null-conditional operator.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.ComponentModel;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposFisica
{
    public class TipoFisicaViewModel : TipoCadastroViewModel
    {
        #region Construtores

        public TipoFisicaViewModel(PessoaDto dto)
            :base(dto)
        {
            Entregador = new EntregadorViewModel(Dto.Fisica.Entregador);
            Tecnico = new TecnicoViewModel(Dto.Fisica.Tecnico);
            Vendedor = new VendedorViewModel(Dto.Fisica.Vendedor);
            Contabilista = new ContabilistaViewModel(Dto.Fisica.Contabilista);
            Frentista = new FrentistaViewModel(Dto.Fisica.Frentista);
            Prescritor = new PrescritorViewModel(Dto.Fisica.Prescritor);
            Paciente = new PacienteViewModel(Dto.Fisica.Paciente);
            Farmaceutico = new FarmaceuticoViewModel(Dto.Fisica.Farmaceutico);

            // Created only for the industry administrator system. Elsewhere the property stays
            // unset, and later checks on this same condition or on null keep it from being
            // touched.
            if (DadosSistema.Sistema is AdministradorIndustria)
            {
                ColaboradorIndustria = new ColaboradorIndustriaViewModel(Dto.Fisica.ColaboradorIndustria);
            }

            // Subscribes each role to OnSelecionouEvent. Dispose removes these same handlers under
            // the same condition.
            Entregador.SelecionouEvent += OnSelecionouEvent;
            Tecnico.SelecionouEvent += OnSelecionouEvent;
            Vendedor.SelecionouEvent += OnSelecionouEvent;
            Contabilista.SelecionouEvent += OnSelecionouEvent;
            Frentista.SelecionouEvent += OnSelecionouEvent;
            Prescritor.SelecionouEvent += OnSelecionouEvent;
            Paciente.SelecionouEvent += OnSelecionouEvent;
            Farmaceutico.SelecionouEvent += OnSelecionouEvent;
            if (DadosSistema.Sistema is AdministradorIndustria)
            {
                ColaboradorIndustria.SelecionouEvent += OnSelecionouEvent;
            }

            // Only the four roles that take part in Valido are watched, so any property change in
            // them re-raises Valido for the form, while the other roles have no bearing on
            // validity here.
            Tecnico.PropertyChanged += OnPropertyChanged;
            Vendedor.PropertyChanged += OnPropertyChanged;
            Frentista.PropertyChanged += OnPropertyChanged;
            if (DadosSistema.Sistema is AdministradorIndustria)
            {
                ColaboradorIndustria.PropertyChanged += OnPropertyChanged;
            }
        }

        /// <summary>
        /// Ignores which property changed, because any change in a watched role may alter the
        /// combined result, so Valido is always re-announced.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Valido);
        }

        #endregion

        #region Propriedades

        public EntregadorViewModel Entregador
        {
            get { return GetProperty(() => Entregador); }
            set { SetProperty(() => Entregador, value); }
        }

        public FrentistaViewModel Frentista
        {
            get { return GetProperty(() => Frentista); }
            set { SetProperty(() => Frentista, value); }
        }

        public TecnicoViewModel Tecnico
        {
            get { return GetProperty(() => Tecnico); }
            set { SetProperty(() => Tecnico, value); }
        }

        public VendedorViewModel Vendedor
        {
            get { return GetProperty(() => Vendedor); }
            set { SetProperty(() => Vendedor, value); }
        }

        public ContabilistaViewModel Contabilista
        {
            get { return GetProperty(() => Contabilista); }
            set { SetProperty(() => Contabilista, value); }
        }

        public PrescritorViewModel Prescritor
        {
            get { return GetProperty(() => Prescritor); }
            set { SetProperty(() => Prescritor, value); }
        }

        public PacienteViewModel Paciente
        {
            get { return GetProperty(() => Paciente); }
            set { SetProperty(() => Paciente, value); }
        }

        public FarmaceuticoViewModel Farmaceutico
        {
            get { return GetProperty(() => Farmaceutico); }
            set { SetProperty(() => Farmaceutico, value); }
        }

        /// <summary>
        /// Null unless the system is AdministradorIndustria.
        /// </summary>
        public ColaboradorIndustriaViewModel ColaboradorIndustria
        {
            get { return GetProperty(() => ColaboradorIndustria); }
            set { SetProperty(() => ColaboradorIndustria, value); }
        }

        #endregion

        #region Metodos

        protected override bool VerificarEnderecoPrincipal()
        {
            // The main address check passes if the base check does, or if the accountant or the
            // pharmacist role is selected. For example, a person with only Contabilista selected
            // gets true even when the base returns false.
            return base.VerificarEnderecoPrincipal() || Contabilista.Selecionado || (Farmaceutico.IsNotNull() && Farmaceutico.Selecionado);
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            Entregador.ProjectedAsViewModel();
            Tecnico.ProjectedAsViewModel();
            Vendedor.ProjectedAsViewModel();
            Contabilista.ProjectedAsViewModel();
            Prescritor.ProjectedAsViewModel();
            Paciente.ProjectedAsViewModel();
            Farmaceutico.ProjectedAsViewModel();
            Frentista.ProjectedAsViewModel();

            // Guarded like the constructor, since ColaboradorIndustria exists only in that case.
            if (DadosSistema.Sistema is AdministradorIndustria)
            {
                ColaboradorIndustria.ProjectedAsViewModel();
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoa = dto as PessoaDto;
            // An argument that is not a PessoaDto makes the cast yield null, and nothing is
            // written.
            if (pessoa.IsNull())
                return;
            
            // Each child writes its own role entry, either the DTO or its null object, into the
            // same PessoaDto. The null-conditional call skips the industry collaborator when it
            // was never created.
            Entregador.AtualizarDto(ref pessoa);
            Tecnico.AtualizarDto(ref pessoa);
            Vendedor.AtualizarDto(ref pessoa);
            Contabilista.AtualizarDto(ref pessoa);
            Prescritor.AtualizarDto(ref pessoa);
            Farmaceutico.AtualizarDto(ref pessoa);
            Paciente.AtualizarDto(ref pessoa);
            Frentista.AtualizarDto(ref pessoa);
            ColaboradorIndustria?.AtualizarDto(ref pessoa);
            
            // The base update runs last, after every role entry is in place.
            base.AtualizarDto(ref pessoa);
            
        }

        public override string[] Pendencies
        {
            get
            {
                var pendencies = new List<string>();
                // Collects pending messages only from selected roles that carry validated fields.
                // For example, Frentista with one pendency and Vendedor with two give a
                // three-entry array, with Frentista's first, following the order of these checks.
                if (Frentista.Selecionado)
                    pendencies.AddRange(Frentista.Pendencies);

                if (ColaboradorIndustria.IsNotNull() && ColaboradorIndustria.Selecionado)
                    pendencies.AddRange(ColaboradorIndustria.Pendencies);

                if (Tecnico.Selecionado)
                    pendencies.AddRange(Tecnico.Pendencies);

                if (Vendedor.Selecionado)
                    pendencies.AddRange(Vendedor.Pendencies);

                return pendencies.ToArray();
            }
        }

        public override void Dispose()
        {
            // Detaches handlers before disposing the children, mirroring the constructor's
            // subscriptions and their industry-system condition.
            Tecnico.PropertyChanged -= OnPropertyChanged;
            Vendedor.PropertyChanged -= OnPropertyChanged;
            Frentista.PropertyChanged -= OnPropertyChanged;
            if (DadosSistema.Sistema is AdministradorIndustria)
            {
                ColaboradorIndustria.PropertyChanged -= OnPropertyChanged;
            }


            Entregador.SelecionouEvent -= OnSelecionouEvent;
            Tecnico.SelecionouEvent -= OnSelecionouEvent;
            Vendedor.SelecionouEvent -= OnSelecionouEvent;
            Contabilista.SelecionouEvent -= OnSelecionouEvent;
            Frentista.SelecionouEvent -= OnSelecionouEvent;
            Prescritor.SelecionouEvent -= OnSelecionouEvent;
            Paciente.SelecionouEvent -= OnSelecionouEvent;
            Farmaceutico.SelecionouEvent -= OnSelecionouEvent;
            if (DadosSistema.Sistema is AdministradorIndustria)
            {
                ColaboradorIndustria.SelecionouEvent -= OnSelecionouEvent;
            }

            Entregador.Dispose();
            Tecnico.Dispose();
            Vendedor.Dispose();
            Contabilista.Dispose();
            Frentista.Dispose();
            // The null-conditional call covers systems where the industry collaborator was never
            // created.
            ColaboradorIndustria?.Dispose();
            Prescritor.Dispose();
            Paciente.Dispose();
            Farmaceutico.Dispose();

            base.Dispose();
        }

        #endregion

        #region Propriedades

        public override bool Valido
        {
            get
            {
               
                // The base, Frentista, Tecnico and Vendedor must all be valid, and the industry
                // collaborator too when it exists, while a missing one counts as valid. A single
                // false child, such as Tecnico, makes the whole result false.
                return base.Valido
                       && Frentista.Valido
                       && Tecnico.Valido
                       && Vendedor.Valido
                       && (ColaboradorIndustria.IsNull() || ColaboradorIndustria.Valido);
            }
        }

        #endregion

    }
}
