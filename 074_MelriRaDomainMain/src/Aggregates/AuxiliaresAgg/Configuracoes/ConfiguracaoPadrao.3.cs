/*
 * Builds two default groups of typed settings through fluent factories: Auxiliar() returns 32
 * entries and Automacao() returns 9. Each entry is made by initialising a TipoFactory with a
 * default value and closing it with Criar<T>() for a concrete setting type. The entries are then
 * passed, in order, to GrupoConfiguracaoFactory.SetarConfiguracoes, and the group is closed with
 * Criar<T>() for the group type. Every call builds new factory chains, so each caller receives
 * freshly created objects.
 */
using System;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Automacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public static partial class ConfiguracaoPadrao
    {
        /// <summary>
        /// Lists the entries by position only, so inserting or moving one changes the index of
        /// every entry after it. Text and password entries start empty, toggles start true or
        /// false, numeric entries take the literal given (for example 30, 60 or 5m), and ComboBox
        /// entries start at 2 and 1.
        /// </summary>
        private static GrupoConfiguracao Auxiliar()
        {
            // Decimal is written as Tipos.Decimal because System.Decimal is also in scope, and the
            // bare name would be ambiguous. The literal 5m is a decimal, not an int. The three
            // Selecao entries start with an empty value and an empty options string. The last
            // entry uses Init() without a value and gets its data from SetarDias instead.
            // Enum.GetValues over DayOfWeek gives seven values, Sunday to Saturday, so the
            // schedule gets seven HorarioEnvioDia objects with only DiaSemana set.
            return FluentFactory<GrupoConfiguracaoFactory>.Init()
                        .SetarConfiguracoes(FluentFactory<TipoFactory>.Init(String.Empty)
                            .Criar<Texto>(), FluentFactory<TipoFactory>.Init(String.Empty)
                            .Criar<Senha>(), FluentFactory<TipoFactory>.Init(0)
                            .Criar<Inteiro>(), FluentFactory<TipoFactory>.Init(String.Empty)
                            .Criar<Texto>(), FluentFactory<TipoFactory>.Init(true)
                            .Criar<Boleano>(), FluentFactory<TipoFactory>.Init(true)
                            .Criar<Boleano>(), FluentFactory<TipoFactory>.Init(true)
                            .Criar<Boleano>(), FluentFactory<TipoFactory>.Init(false)
                            .Criar<Boleano>(), FluentFactory<TipoFactory>.Init(2)
                            .Criar<ComboBox>(), FluentFactory<TipoFactory>.Init(String.Empty)
                            .Criar<Texto>(), FluentFactory<TipoFactory>.Init("")
                            .Criar<Senha>(), FluentFactory<TipoFactory>.Init(String.Empty)
                            .Criar<Texto>(), FluentFactory<TipoFactory>.Init(String.Empty)
                            .Criar<Texto>(), FluentFactory<TipoFactory>.Init(false)
                            .Criar<Boleano>(), FluentFactory<TipoFactory>.Init(false)
                            .Criar<Boleano>(), FluentFactory<TipoFactory>.Init(1)
                            .Criar<ComboBox>(), FluentFactory<TipoFactory>.Init(false)
                            .Criar<Boleano>(), FluentFactory<TipoFactory>.Init(30)
                            .Criar<Inteiro>(), FluentFactory<TipoFactory>.Init(5)
                            .Criar<Inteiro>(), FluentFactory<TipoFactory>.Init(false)
                            .Criar<Boleano>(), FluentFactory<TipoFactory>.Init(5)
                            .Criar<Inteiro>(), FluentFactory<TipoFactory>.Init(false)
                            .Criar<Boleano>(), FluentFactory<TipoFactory>.Init(5)
                            .Criar<Inteiro>(), FluentFactory<TipoFactory>.Init(false)
                            .Criar<Boleano>(), FluentFactory<TipoFactory>.Init(true)
                            .Criar<Boleano>(), FluentFactory<TipoFactory>.Init(7)
                            .Criar<Inteiro>(), FluentFactory<TipoFactory>.Init(60)
                            .Criar<Inteiro>(), FluentFactory<TipoFactory>.Init(5m)
                            .Criar<Tipos.Decimal>(), FluentFactory<TipoFactory>.Init(String.Empty)
                            .SetarOpcoes(String.Empty)
                            .Criar<Selecao>(), FluentFactory<TipoFactory>.Init(String.Empty)
                            .SetarOpcoes(String.Empty)
                            .Criar<Selecao>(), FluentFactory<TipoFactory>.Init(String.Empty)
                            .SetarOpcoes(String.Empty)
                            .Criar<Selecao>(),
                            FluentFactory<TipoFactory>
                                .Init()
                                .SetarDias(Enum.GetValues(typeof(DayOfWeek))
                                    .Cast<DayOfWeek>().Select(x => new HorarioEnvioDia {DiaSemana = x})
                                    .ToList())
                                .Criar<HorarioEnvioAutomaticoWhatsApp>())
                        .Criar<Auxiliar>();
        }

        /// <summary>
        /// Builds the Automacao group in the same way as Auxiliar, but with nine entries.
        /// </summary>
        private static GrupoConfiguracao Automacao()
        {
            // The entries form two runs of the same pattern: an empty Lista, an Inteiro of 5 and a
            // Boleano of false. These are followed by three Inteiro entries of 15.
            // Enumerable.Empty<String>() gives each list an empty starting sequence rather than
            // null.
            return FluentFactory<GrupoConfiguracaoFactory>.Init()
                        .SetarConfiguracoes(
                            FluentFactory<TipoFactory>
                                .Init(Enumerable.Empty<String>())
                                .Criar<Lista>(), FluentFactory<TipoFactory>
                                .Init(5)
                                .Criar<Inteiro>(), FluentFactory<TipoFactory>
                                .Init(false)
                                .Criar<Boleano>(), FluentFactory<TipoFactory>
                                .Init(Enumerable.Empty<String>())
                                .Criar<Lista>(), FluentFactory<TipoFactory>
                                .Init(5)
                                .Criar<Inteiro>(), FluentFactory<TipoFactory>
                                .Init(false)
                                .Criar<Boleano>(), FluentFactory<TipoFactory>
                                .Init(15)
                                .Criar<Inteiro>(), FluentFactory<TipoFactory>
                                .Init(15)
                                .Criar<Inteiro>(), FluentFactory<TipoFactory>
                                .Init(15)
                                .Criar<Inteiro>())
                        .Criar<Automacao>();
        }

    }
}
