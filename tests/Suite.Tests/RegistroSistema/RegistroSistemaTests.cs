/*
 * Tests the licence registry and activation. RegistroWindowsService reads the suite record stored
 * on the machine, Ativacao builds an activation key from a branch's dates in DadosHabilitacao, and
 * SuiteZenrizo keeps its products and checks install folders. DadosHabilitacao is static shared
 * state, so each test sets it before use. The class joins the DadosHabilitacao collection, so
 * xUnit does not run it in parallel with other classes in that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Habilitacao;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Models;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;
using Xunit;

namespace Suite.Tests.RegistroSistema
{
    [Collection("DadosHabilitacao")]
    public class RegistroSistemaTests
    {
        /// <summary>
        /// The serial of the branch that CarregarHabilitacao adds, distinct from the head office
        /// serial.
        /// </summary>
        private const string Serial = "123456-654321";

        /// <summary>
        /// Replaces the static licence data with a head office and one branch holding Serial, so
        /// Ativacao reads the dates passed here.
        /// </summary>
        private static void CarregarHabilitacao(DateTime validacao, DateTime limite)
        {
            DadosHabilitacao.DadosArquivoHabilitacao = new DadosArquivoHabilitacao
            {
                Serial = "999999-999999",
                Matriz = new InformacaoEmpresa { DataValidacao = new DateTime(2030, 1, 1), DataLimite = new DateTime(2030, 2, 1) },
                Filiais = new List<FilialXml> { new FilialXml { Serial = Serial, Empresa = new InformacaoEmpresa { DataValidacao = validacao, DataLimite = limite } } }
            };
        }

        [Fact]
        public void Without_a_record_on_this_machine_the_registry_reads_an_invalid_suite_and_refuses_its_systems()
        {
            var servico = new RegistroWindowsService();

            var suite = servico.LerRegistro();

            // With nothing stored, LerRegistro returns a null-object suite rather than null, and
            // that suite is not valid.
            Assert.IsType<SuiteZenrizoNull>(suite);
            Assert.False(suite.Valido());
            // Both lookups refuse to work against an invalid suite.
            Assert.Throws<InvalidOperationException>(() => servico.RetornarDadosSistema("Otus"));
            Assert.Throws<InvalidOperationException>(() => servico.VerificarVersaoDoPaf(1));
        }

        [Fact]
        public void Activation_key_carries_the_branch_dates_in_four_groups_without_zeros()
        {
            CarregarHabilitacao(new DateTime(2024, 6, 1), new DateTime(2024, 7, 1));
            var ativacao = new Ativacao(SuiteZenrizo.Criar("6.0", 105), Serial);

            ativacao.GerarChave();

            var grupos = ativacao.Chave.Split('-');
            // The key is four hyphen-joined groups of six characters with no 0 anywhere.
            Assert.Equal(4, grupos.Length);
            Assert.All(grupos, g => Assert.Equal(6, g.Length));
            Assert.DoesNotContain('0', ativacao.Chave);

            // Moving the validation date by a single day gives a different key, so the dates are
            // part of it.
            CarregarHabilitacao(new DateTime(2024, 6, 2), new DateTime(2024, 7, 1));
            var outra = new Ativacao(SuiteZenrizo.Criar("6.0", 105), Serial);
            outra.GerarChave();
            Assert.NotEqual(ativacao.Chave, outra.Chave);
        }

        [Fact]
        public void A_wrong_counter_key_is_refused()
        {
            CarregarHabilitacao(new DateTime(2024, 6, 1), new DateTime(2024, 7, 1));
            var ativacao = new Ativacao(SuiteZenrizo.Criar("6.0", 105), Serial);

            // A counter key that doesn't match throws a plain Exception whose message names the
            // counter key as invalid.
            var erro = Assert.Throws<Exception>(() => ativacao.ProcessarContraChave("UUUU-UUUU-UUU2"));

            Assert.Contains("Contra chave inválida", erro.Message);
        }

        [Fact]
        public void Licence_dates_are_refused_without_a_licence_file_or_for_a_serial_it_does_not_hold_or_before_2014()
        {
            // Without licence data, Ativacao refuses construction; the next block shows it also
            // refuses a serial the data lacks.
            DadosHabilitacao.DadosArquivoHabilitacao = null;
            Assert.Throws<InvalidOperationException>(() => new Ativacao(SuiteZenrizo.Criar("6.0", 105), Serial));

            CarregarHabilitacao(new DateTime(2024, 6, 1), new DateTime(2024, 7, 1));
            Assert.Throws<InvalidOperationException>(() => new Ativacao(SuiteZenrizo.Criar("6.0", 105), "111111-111111"));

            // A 2013 validation date passes the constructor, and GerarChave is what refuses it.
            CarregarHabilitacao(new DateTime(2013, 6, 1), new DateTime(2024, 7, 1));
            var antiga = new Ativacao(SuiteZenrizo.Criar("6.0", 105), Serial);
            Assert.Throws<Exception>(() => antiga.GerarChave());
        }

        [Fact]
        public void Suite_keeps_one_product_per_description_in_order_and_checks_the_folder_by_prefix()
        {
            var suite = SuiteZenrizo.Criar("6.0", 105);
            suite.AdicionarProduto(Produto.Criar("Servidor", @"C:\Zenrizo\Servidor", "a"));
            suite.AdicionarProduto(Produto.Criar("Otus", @"C:\Zenrizo\Otus", "b"));
            // Adding Servidor again leaves one Servidor, the last one added with hash c, placed
            // after Otus.
            suite.AdicionarProduto(Produto.Criar("Servidor", @"D:\Zenrizo\Servidor", "c"));

            Assert.Equal(new[] { "Otus", "Servidor" }, suite.Produtos.Select(p => p.Descricao));
            Assert.Equal("c", suite.Produtos.Last().Hash);
            // The folder check compares by prefix ignoring case, so d:\zenrizo matches
            // D:\Zenrizo\Servidor and C:\Zenrizo doesn't. A product that was never added fails.
            Assert.True(suite.DiretorioInstalacaoValido("Servidor", @"d:\zenrizo"));
            Assert.False(suite.DiretorioInstalacaoValido("Servidor", @"C:\Zenrizo"));
            Assert.False(suite.DiretorioInstalacaoValido("Caixa", @"C:\"));
        }

        [Fact]
        public void Suite_record_cannot_be_signed_or_validated_without_the_licence_key()
        {
            var suite = SuiteZenrizo.Criar("6.0", 105, "assinatura");

            // A suite created with a signature throws from Valido when no licence key is loaded.
            Assert.ThrowsAny<Exception>(() => suite.Valido());
        }
    }
}
