/*
 * Builds three default configuration groups for ConfiguracaoPadrao, each by initializing a fluent
 * factory and calling Criar with a fixed, positional list of entries made by the class's own value
 * helpers. Only one builder takes input: two MongoDB ObjectIds whose string forms seed two
 * selection entries.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting;
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public static partial class ConfiguracaoPadrao
    {
        #region [ GrupoConfiguracaoDominio ]

        /// <summary>
        /// NoInlining keeps this builder a separate method that the JIT does not merge into its
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static GrupoConfiguracao GrupoConfiguracaoDominio()
        {
            // Four entries, in order: two texts, a date-time, then a text.
            return FluentFactory<GrupoConfiguracaoDominioFactory>.Init()
                .Criar<GrupoConfiguracaoDominio>(Texto(), Texto(), DataHora(), Texto());
        }
        #endregion

        #region [ GrupoConfiguracao ]

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static GrupoConfiguracao GrupoConfiguracao(MongoDB.Bson.ObjectId cod, MongoDB.Bson.ObjectId codCdn)
        {
            // Passes 37 entries. The string of cod goes in the fourth, and the string of codCdn
            // goes in the twenty-sixth, each paired with the label "Número atual: 0".
            return FluentFactory<GrupoConfiguracaoFactory>.Init()
                .Criar<Entradas.Entrada>(Selecao(), Selecao(), Selecao(), Selecao("Número atual: 0", cod.ToString()), Selecao(), Selecao(), ComboBox(1), Boleano(true), Texto(), Texto(), ComboBox(9), Boleano(false), Boleano(false), Boleano(false), Boleano(false), Boleano(false), Selecao(), Selecao(), Selecao(), Boleano(false), Texto(), Boleano(true), Boleano(true), Texto(), ComboBox(1), Selecao("Número atual: 0", codCdn.ToString()), Selecao(), Selecao(), Inteiro(7), Boleano(true), Boleano(true), Boleano(false), Decimal(), Decimal(), ComboBox(1), ComboBox(0), ComboBox(0));
        }
        #endregion

        #region [ GrupoConfiguracaoIfood ]

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static GrupoConfiguracao GrupoConfiguracaoIfood()
        {
            // Passes nine entries: five texts, a date-time, then flags false, false and true.
            return FluentFactory<GrupoConfiguracaoIfoodFactory>.Init()
                .Criar<GrupoConfiguracaoIfood>(Texto(), Texto(), Texto(), Texto(), Texto(), DataHora(), Boleano(false), Boleano(false), Boleano(true));
        }
        #endregion

    }
}
