/*
 * Tests FormularioEntity with tabs. A form is built around a record and holds a main tab and
 * auxiliary tabs, each wrapping a view model that copies one field into the record. ToDto has
 * every tab's view model write into a copy of the record. The form is valid only when every tab's
 * view model validates. The main view model's AtivouEvent turns the auxiliary tabs on or off, and
 * InserirAba numbers tabs from 1 in insertion order.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Xunit;

namespace Suite.Tests.Mvvm
{
    public class FormularioTests
    {
        /// <summary>
        /// The record the form edits; each tab's view model writes one of its two properties.
        /// </summary>
        public class Cadastro
        {
            public string Nome { get; set; }
            public string Observacao { get; set; }
        }

        /// <summary>A tab's view model as the client writes them: a validated field it copies into the DTO.</summary>
        public class CampoViewModel : ViewModelValidationBase, IViewModelPrincipal, IViewModelAtivoBase
        {
            /// <summary>
            /// Receives the Cadastro and the current Valor on each AtualizarDto call, so each
            /// instance decides which property of the record it fills.
            /// </summary>
            private readonly Action<Cadastro, string> _atualizar;

            public CampoViewModel(Action<Cadastro, string> atualizar) { _atualizar = atualizar; }

            public event EventHandler<bool> AtivouEvent;

            /// <summary>
            /// An empty Valor breaks this rule, which keeps the form invalid until the name tab
            /// gets a value.
            /// </summary>
            [Required(ErrorMessage = "Informe o valor.")]
            public string Valor
            {
                get { return GetProperty(() => Valor); }
                set { SetProperty(() => Valor, value); }
            }

            public void Ativar(bool ativo) => AtivouEvent?.Invoke(this, ativo);
            /// <summary>
            /// The form hands over its record as a generic T, so the cast back to Cadastro is what
            /// lets the delegate set a property on it.
            /// </summary>
            public void AtualizarDto<T>(ref T dto) => _atualizar(dto as Cadastro, Valor);
            public void ProjectedAsViewModel() { }
            public void ProjectedAsListaViewModel() { }
            public IFormulario CriarFormulario() => null;
            public string ToTituloFicha() => Valor;
            public string ToTituloLista() => Valor;
        }

        /// <summary>
        /// Main tab; its view model's AtivouEvent is what enables and disables the auxiliary tabs
        /// in the second test.
        /// </summary>
        public class Principal : AbaPrincipalViewModelBase
        {
            public Principal(IViewModelPrincipal viewModel) : base("CADASTRO", "Dados principais", viewModel) { }
        }

        /// <summary>
        /// Auxiliary tab, whose IsEnabled follows the main view model's AtivouEvent.
        /// </summary>
        public class Auxiliar : AbaAuxiliarViewModelBase
        {
            public Auxiliar(IViewModelDtoBase viewModel) : base("OBSERVAÇÃO", "Texto livre", viewModel) { }
        }

        public class CadastroFormulario : FormularioEntity<Cadastro>
        {
            /// <summary>
            /// AdicionarProjetarAbas runs in the constructor, so the tabs exist and the main tab is
            /// linked to the auxiliary ones as soon as the form is built.
            /// </summary>
            public CadastroFormulario(Cadastro dto, params IAbaViewModelBase[] abas) : base(dto) { AdicionarProjetarAbas(abas); }
        }

        [Fact]
        public void A_form_writes_its_tabs_into_a_copy_of_the_record_and_is_valid_when_every_tab_is()
        {
            var nome = new CampoViewModel((dto, valor) => dto.Nome = valor);
            var observacao = new CampoViewModel((dto, valor) => dto.Observacao = valor) { Valor = "cliente antigo" };
            var original = new Cadastro { Nome = "antes" };
            // The form is built around original; only the name tab is still empty, so the form
            // starts invalid.
            var formulario = new CadastroFormulario(original, new Principal(nome), new Auxiliar(observacao));
            Assert.False(formulario.Valido);

            nome.Valor = "Maria";
            // ToDto fills a record from every tab: Nome comes from the edited field and Observacao
            // from the value set at construction.
            var dto = formulario.ToDto<Cadastro>();

            Assert.True(formulario.Valido);
            Assert.Equal("Maria", dto.Nome);
            Assert.Equal("cliente antigo", dto.Observacao);
            // The original keeps its Nome, so ToDto writes into a copy rather than into the record
            // the form was built with.
            Assert.Equal("antes", original.Nome);
            // No tab was selected explicitly, and AbaSelecionada reads 0.
            Assert.Equal(0, formulario.AbaSelecionada);
        }

        [Fact]
        public void Switching_the_main_tab_off_disables_the_auxiliary_tabs()
        {
            var principal = new CampoViewModel((dto, valor) => { });
            var auxiliar = new Auxiliar(new CampoViewModel((dto, valor) => { }));
            // The form itself is not kept. Building it is enough to link the main view model's
            // AtivouEvent to the auxiliary tab's IsEnabled.
            new CadastroFormulario(new Cadastro(), new Principal(principal), auxiliar);

            // Ativar raises AtivouEvent with the flag, and the auxiliary tab's IsEnabled follows
            // it both ways.
            principal.Ativar(false);
            Assert.False(auxiliar.IsEnabled);
            principal.Ativar(true);
            Assert.True(auxiliar.IsEnabled);
        }

        [Fact]
        public void Inserted_tabs_are_numbered_in_order_unless_asked_not_to()
        {
            var formulario = new CadastroFormulario(new Cadastro());
            var primeira = new Principal(new CampoViewModel((dto, valor) => { }));
            var segunda = new Auxiliar(new CampoViewModel((dto, valor) => { }));
            var semNumero = new Auxiliar(new CampoViewModel((dto, valor) => { }));

            formulario.InserirAba(primeira);
            formulario.InserirAba(segunda);
            formulario.InserirAba(semNumero, false);

            // Numero is a nullable short that counts from 1 in insertion order.
            Assert.Equal((short)1, primeira.Numero);
            Assert.Equal((short)2, segunda.Numero);
            // A tab inserted with false keeps Numero null.
            Assert.Null(semNumero.Numero);
        }
    }
}
