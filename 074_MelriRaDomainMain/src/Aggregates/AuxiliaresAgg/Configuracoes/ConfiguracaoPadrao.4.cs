/*
 * Builds a default financial configuration group in one private helper of the partial
 * ConfiguracaoPadrao class. The helper starts a GrupoConfiguracaoFactory chain and appends
 * thirty-six typed entries: selections, decimals, integers, one combo box and booleans. Each entry
 * is made by its own TipoFactory chain, and the group ends with Criar<Financeiro>. Three
 * caller-supplied objects and an ObjectId feed some of the selection entries, and every other
 * entry gets a fixed default. No entry is given a key here, so each one is told apart only by its
 * type and its place in the chain, and the call order fixes that place.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public static partial class ConfiguracaoPadrao
    {
        /// <summary>
        /// NoInlining makes the JIT keep this method as its own call, so it always has its own
        /// stack frame. Each object argument is read through ToString() before its Print() or
        /// NomePadrao() text is taken. A null primeiroValor, segundoValor or terceiroValor
        /// therefore throws NullReferenceException at the first entry that uses it, and the final
        /// Criar is never reached. The identificador is an ObjectId struct, so it cannot be null,
        /// and its ToString() gives the 24-character hex form.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.GrupoConfiguracao CriarGrupoFinanceiro(object primeiroValor, object segundoValor, object terceiroValor, global::MongoDB.Bson.ObjectId identificador)
        {
            // Entries 1–6 and 11–16 repeat one pattern: two empty selections, then segundoValor,
            // terceiroValor, primeiroValor and terceiroValor again. Print() gives the text for
            // segundo and primeiro, and NomePadrao() gives it for terceiro. Between these two
            // blocks sit two zero decimals, integer 0 and a combo box set to 1. Next come six
            // booleans, of which only the fifth is true, then integer 7 and a false boolean. Entry
            // 25 takes the fixed label "Número atual: 0" as its value and identificador's hex
            // string as its text. Last come a false boolean, five empty selections and five true
            // booleans.
            return MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.GrupoConfiguracaoFactory>.Init()
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(string.Empty).RegistrarTexto(string.Empty).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(string.Empty).RegistrarTexto(string.Empty).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(segundoValor.ToString()).RegistrarTexto(segundoValor.Print()).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(terceiroValor.ToString()).RegistrarTexto(terceiroValor.NomePadrao()).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(primeiroValor.ToString()).RegistrarTexto(primeiroValor.Print()).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(terceiroValor.ToString()).RegistrarTexto(terceiroValor.NomePadrao()).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(decimal.Zero).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Decimal>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(decimal.Zero).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Decimal>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(0).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Inteiro>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(1).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.ComboBox>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(string.Empty).RegistrarTexto(string.Empty).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(string.Empty).RegistrarTexto(string.Empty).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(segundoValor.ToString()).RegistrarTexto(segundoValor.Print()).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(terceiroValor.ToString()).RegistrarTexto(terceiroValor.NomePadrao()).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(primeiroValor.ToString()).RegistrarTexto(primeiroValor.Print()).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(terceiroValor.ToString()).RegistrarTexto(terceiroValor.NomePadrao()).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(false).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(false).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(false).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(false).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(true).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(false).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(7).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Inteiro>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(false).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor("Número atual: 0").RegistrarTexto(identificador.ToString()).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(false).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(string.Empty).RegistrarTexto(string.Empty).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(string.Empty).RegistrarTexto(string.Empty).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(string.Empty).RegistrarTexto(string.Empty).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(string.Empty).RegistrarTexto(string.Empty).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(string.Empty).RegistrarTexto(string.Empty).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(true).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(true).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(true).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(true).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano>())
              .AddConfiguracoes(MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.TipoFactory>.Init().RegistrarValor(true).Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Boleano>())
              .Criar<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros.Financeiro>();
        }
    }
}
