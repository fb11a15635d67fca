/*
 * Builds the default general configuration group for one user and one company from eighty typed
 * settings, and keeps compiler warning 1591 (missing XML documentation) off until the matching
 * restore at the end. Each setting is built by its own TipoFactory fluent chain, which takes a
 * value and creates a typed entry: integer, combo box, boolean, text, password, date-time or
 * selection. Every entry is handed to the numbered step of a GrupoConfiguracaoFactory chain, in
 * order from 01 to 80. Criar<Geral>() then turns the filled chain into the returned group.
 */
#pragma warning disable 1591

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Resources;
	using global::MelriRa.Infrastructure.Crosscutting;
	using global::MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
	using global::MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
	using MongoDB.Bson;
	using MoreLinq;

	public static partial class ConfiguracaoPadrao
	{
		/// <summary>
		/// NoInlining stops the JIT from inlining this method into its caller. Most entries are
		/// constants fixed at compile time, so the two ObjectId arguments and the clock are the
		/// only inputs that change the result. Selection entries set Descricao and Identificador
		/// instead of Valor. Entries 48 and 73 pair the label "Número atual: 0" with the
		/// 24-character hex form of idUsuario and idEmpresa. Entries 45 and 46 take today's local
		/// date at 12:00:00: a call at 09:30 or at 15:00 both store noon of that same day. Entry 76
		/// comes from CriarTipoAdicional() instead of an inline chain.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static GrupoConfiguracao GrupoConfiguracaoGeral(ObjectId idUsuario, ObjectId idEmpresa)
		    => FluentFactory<GrupoConfiguracaoFactory>.Init()
                .Configuracao01(FluentFactory<TipoFactory>.Init().Valor(2).Criar<Inteiro>())
                .Configuracao02(FluentFactory<TipoFactory>.Init().Valor(2).Criar<Inteiro>())
                .Configuracao03(FluentFactory<TipoFactory>.Init().Valor(1).Criar<ComboBox>())
                .Configuracao04(FluentFactory<TipoFactory>.Init().Valor(1).Criar<ComboBox>())
                .Configuracao05(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao06(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao07(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao08(FluentFactory<TipoFactory>.Init().Valor(60).Criar<Inteiro>())
                .Configuracao09(FluentFactory<TipoFactory>.Init().Valor(60).Criar<Inteiro>())
                .Configuracao10(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao11(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao12(FluentFactory<TipoFactory>.Init().Valor(400).Criar<Inteiro>())
                .Configuracao13(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao14(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao15(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao16(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Senha>())
                .Configuracao17(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao18(FluentFactory<TipoFactory>.Init().Valor(0).Criar<Inteiro>())
                .Configuracao19(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao20(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao21(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao22(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao23(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao24(FluentFactory<TipoFactory>.Init().Valor(990).Criar<Inteiro>())
                .Configuracao25(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao26(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao27(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao28(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao29(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao30(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao31(FluentFactory<TipoFactory>.Init().Valor("integrador@empresa.example").Criar<Texto>())
                .Configuracao32(FluentFactory<TipoFactory>.Init().Valor("SENHA_INTEGRADOR").Criar<Senha>())
                .Configuracao33(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao34(FluentFactory<TipoFactory>.Init().Valor("1").Criar<Texto>())
                .Configuracao35(FluentFactory<TipoFactory>.Init().Valor("http://parceiro.scanntech.com").Criar<Texto>())
                .Configuracao36(FluentFactory<TipoFactory>.Init().Valor("http://parceiro1.scanntech.com").Criar<Texto>())
                .Configuracao37(FluentFactory<TipoFactory>.Init().Valor("http://parceiro2.scanntech.com").Criar<Texto>())
                .Configuracao38(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao39(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao40(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Senha>())
                .Configuracao41(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao42(FluentFactory<TipoFactory>.Init().Valor(3).Criar<Inteiro>())
                .Configuracao43(FluentFactory<TipoFactory>.Init().Valor(10).Criar<Inteiro>())
                .Configuracao44(FluentFactory<TipoFactory>.Init().Valor(10).Criar<Inteiro>())
                .Configuracao45(FluentFactory<TipoFactory>.Init().Valor(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 12, 0, 0)).Criar<DataHora>())
                .Configuracao46(FluentFactory<TipoFactory>.Init().Valor(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 12, 0, 0)).Criar<DataHora>())
                .Configuracao47(FluentFactory<TipoFactory>.Init().Descricao(string.Empty).Identificador(string.Empty).Criar<Selecao>())
                .Configuracao48(FluentFactory<TipoFactory>.Init().Descricao("Número atual: 0").Identificador(idUsuario.ToString()).Criar<Selecao>())
                .Configuracao49(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao50(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Senha>())
                .Configuracao51(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao52(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Senha>())
                .Configuracao53(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao54(FluentFactory<TipoFactory>.Init().Valor(1).Criar<ComboBox>())
                .Configuracao55(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao56(FluentFactory<TipoFactory>.Init().Valor(0).Criar<Inteiro>())
                .Configuracao57(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao58(FluentFactory<TipoFactory>.Init().Valor(0).Criar<Inteiro>())
                .Configuracao59(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao60(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao61(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao62(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao63(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao64(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao65(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao66(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao67(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Senha>())
                .Configuracao68(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Senha>())
                .Configuracao69(FluentFactory<TipoFactory>.Init().Descricao(string.Empty).Identificador(string.Empty).Criar<Selecao>())
                .Configuracao70(FluentFactory<TipoFactory>.Init().Valor(10).Criar<Inteiro>())
                .Configuracao71(FluentFactory<TipoFactory>.Init().Valor(10).Criar<Inteiro>())
                .Configuracao72(FluentFactory<TipoFactory>.Init().Descricao(string.Empty).Identificador(string.Empty).Criar<Selecao>())
                .Configuracao73(FluentFactory<TipoFactory>.Init().Descricao("Número atual: 0").Identificador(idEmpresa.ToString()).Criar<Selecao>())
                .Configuracao74(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao75(FluentFactory<TipoFactory>.Init().Descricao(string.Empty).Identificador(string.Empty).Criar<Selecao>())
                .Configuracao76(CriarTipoAdicional())
                .Configuracao77(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao78(FluentFactory<TipoFactory>.Init().Valor(string.Empty).Criar<Texto>())
                .Configuracao79(FluentFactory<TipoFactory>.Init().Valor(false).Criar<Boleano>())
                .Configuracao80(FluentFactory<TipoFactory>.Init().Valor(0).Criar<Inteiro>())
                .Criar<Geral>();
	}
}

#pragma warning restore 1591
