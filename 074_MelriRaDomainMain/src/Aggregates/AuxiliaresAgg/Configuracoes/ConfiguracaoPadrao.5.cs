/*
 * Builds one default configuration group. A group factory is created once and passed through the
 * numbered item setters Item001 to Item245 in a fixed order. Each setter gets a typed value built
 * from its own TipoFactory. Most values are constants such as true, false, zero or empty strings.
 * Four selections are keyed by the caller's ObjectIds, and one carries the description and id read
 * from registro. The builder travels between calls as a plain object, and the final Criar<Saida>
 * produces the returned group.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
	using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
	using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
	using MelriRa.Infrastructure.Crosscutting;
	using MongoDB.Bson;

	public static partial class ConfiguracaoPadrao
	{
		/// <summary>
		/// Assembles the group by feeding each numbered setter a value made by the local helpers
		/// below. Each setter's return value becomes the input of the next call, so the
		/// reassignment of grupo must be kept on every line. The order of parameters does not match
		/// the order of use: segundoId feeds Item001, primeiroId Item002, terceiroId Item084 and
		/// quartoId Item085.
		/// </summary>
		private static GrupoConfiguracao CriarGrupoPadrao(ObjectId primeiroId, ObjectId segundoId, ObjectId terceiroId, object registro, ObjectId quartoId)
		{
			// Called once per value, so every item starts from its own FluentFactory Init() result
			// rather than reusing one TipoFactory across items.
			TipoFactory NovoTipo() => FluentFactory<TipoFactory>.Init();
			// Sets the description first and then the selected value, and casts the chained result
			// back to TipoFactory so Criar<Selecao> can be called. For example,
			// CriarSelecao("Número atual: 0", id) yields a Selecao with that text as description
			// and the id string as selection.
			Selecao CriarSelecao(string descricao, string valor) => ((TipoFactory)DefinirSelecionado(DefinirDescricao(NovoTipo(), descricao), valor)).Criar<Selecao>();
			Boleano CriarBoleano(bool valor) => ((TipoFactory)DefinirBooleano(NovoTipo(), valor)).Criar<Boleano>();
			Inteiro CriarInteiro(int valor) => ((TipoFactory)DefinirInteiro(NovoTipo(), valor)).Criar<Inteiro>();
			// Uses the same integer setter as CriarInteiro, and only the type passed to Criar
			// differs. CriarComboBox(3) and CriarInteiro(3) carry the same number 3 but produce a
			// ComboBox and an Inteiro respectively.
			ComboBox CriarComboBox(int valor) => ((TipoFactory)DefinirInteiro(NovoTipo(), valor)).Criar<ComboBox>();
			Decimal CriarDecimal(decimal valor) => ((TipoFactory)DefinirDecimal(NovoTipo(), valor)).Criar<Decimal>();
			Texto CriarTexto(string valor) => ((TipoFactory)DefinirTexto(NovoTipo(), valor)).Criar<Texto>();
			// Each call starts the list from a fresh empty sequence, so lists created here begin
			// with no elements.
			Lista CriarLista() => ((TipoFactory)DefinirLista(NovoTipo(), System.Linq.Enumerable.Empty<object>())).Criar<Lista>();

			// Held as object because the ItemNNN setters are chained through this variable; it is
			// cast back to GrupoConfiguracaoFactory only at the end.
			object grupo = FluentFactory<GrupoConfiguracaoFactory>.Init();
			// MongoDB's ObjectId.ToString gives the 24-digit hexadecimal form, so the selection
			// value here is segundoId as text, not primeiroId, even though primeiroId comes first
			// in the signature.
			grupo = Item001(grupo, CriarSelecao("Número atual: 0", segundoId.ToString()));
			grupo = Item002(grupo, CriarSelecao("Número atual: 0", primeiroId.ToString()));
			// Only a description is set, with no selected value. This differs from
			// CriarSelecao(string.Empty, string.Empty), used from Item005 onward, which sets both
			// to empty. Items 003 and 004 follow this path.
			grupo = Item003(grupo, ((TipoFactory)DefinirDescricao(NovoTipo(), string.Empty)).Criar<Selecao>());
			grupo = Item004(grupo, ((TipoFactory)DefinirDescricao(NovoTipo(), string.Empty)).Criar<Selecao>());
			grupo = Item005(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item006(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item007(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item008(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item009(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item010(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item011(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item012(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item013(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item014(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item015(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item016(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item017(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item018(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item019(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item020(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item021(grupo, CriarSelecao(string.Empty, string.Empty));
			// From here a long run of Boleano defaults begins. The true/false pattern is
			// positional, so moving a line changes which setting gets which default.
			grupo = Item022(grupo, CriarBoleano(true));
			grupo = Item023(grupo, CriarBoleano(false));
			grupo = Item024(grupo, CriarBoleano(false));
			grupo = Item025(grupo, CriarBoleano(true));
			grupo = Item026(grupo, CriarBoleano(true));
			grupo = Item027(grupo, CriarBoleano(true));
			grupo = Item028(grupo, CriarBoleano(false));
			grupo = Item029(grupo, CriarBoleano(false));
			grupo = Item030(grupo, CriarBoleano(false));
			grupo = Item031(grupo, CriarBoleano(false));
			grupo = Item032(grupo, CriarBoleano(false));
			grupo = Item033(grupo, CriarBoleano(true));
			grupo = Item034(grupo, CriarBoleano(true));
			grupo = Item035(grupo, CriarBoleano(false));
			grupo = Item036(grupo, CriarBoleano(false));
			grupo = Item037(grupo, CriarBoleano(true));
			grupo = Item038(grupo, CriarBoleano(false));
			grupo = Item039(grupo, CriarBoleano(false));
			// The integer defaults are zero for items 040 to 042, while item 052 later starts at
			// 1000.
			grupo = Item040(grupo, CriarInteiro(0));
			grupo = Item041(grupo, CriarInteiro(0));
			grupo = Item042(grupo, CriarInteiro(0));
			// Item043 and Item058 hold combo value 1, and Item059 holds 3. They are created
			// through CriarComboBox, not CriarInteiro, so they keep the ComboBox type.
			grupo = Item043(grupo, CriarComboBox(1));
			grupo = Item044(grupo, CriarBoleano(false));
			grupo = Item045(grupo, CriarBoleano(false));
			grupo = Item046(grupo, CriarBoleano(false));
			grupo = Item047(grupo, CriarDecimal(decimal.Zero));
			grupo = Item048(grupo, CriarDecimal(decimal.Zero));
			grupo = Item049(grupo, CriarBoleano(false));
			grupo = Item050(grupo, CriarDecimal(decimal.Zero));
			grupo = Item051(grupo, CriarBoleano(false));
			grupo = Item052(grupo, CriarInteiro(1000));
			grupo = Item053(grupo, CriarBoleano(false));
			grupo = Item054(grupo, CriarBoleano(false));
			grupo = Item055(grupo, CriarBoleano(false));
			grupo = Item056(grupo, CriarBoleano(false));
			grupo = Item057(grupo, CriarBoleano(false));
			grupo = Item058(grupo, CriarComboBox(1));
			grupo = Item059(grupo, CriarComboBox(3));
			grupo = Item060(grupo, CriarBoleano(false));
			grupo = Item061(grupo, CriarBoleano(false));
			grupo = Item062(grupo, CriarTexto(string.Empty));
			grupo = Item063(grupo, CriarBoleano(false));
			grupo = Item064(grupo, CriarBoleano(false));
			grupo = Item065(grupo, CriarBoleano(false));
			grupo = Item066(grupo, CriarBoleano(false));
			grupo = Item067(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item068(grupo, CriarTexto(string.Empty));
			grupo = Item069(grupo, CriarTexto(string.Empty));
			grupo = Item070(grupo, CriarTexto(string.Empty));
			grupo = Item071(grupo, CriarTexto(string.Empty));
			grupo = Item072(grupo, CriarInteiro(0));
			grupo = Item073(grupo, CriarInteiro(0));
			grupo = Item074(grupo, CriarInteiro(0));
			grupo = Item075(grupo, CriarBoleano(false));
			grupo = Item076(grupo, CriarTexto(string.Empty));
			grupo = Item077(grupo, CriarBoleano(true));
			grupo = Item078(grupo, CriarInteiro(1));
			grupo = Item079(grupo, CriarInteiro(1));
			grupo = Item080(grupo, CriarBoleano(true));
			// Here the selected value is set before the description, the reverse of CriarSelecao.
			// Both are empty strings, so the stored pair matches CriarSelecao(string.Empty,
			// string.Empty) in content.
			grupo = Item081(grupo, ((TipoFactory)DefinirDescricao(DefinirSelecionado(NovoTipo(), string.Empty), string.Empty)).Criar<Selecao>());
			grupo = Item082(grupo, CriarBoleano(false));
			grupo = Item083(grupo, CriarBoleano(false));
			// These two items are the only others besides 001 and 002 that take a caller-supplied
			// ObjectId. Each carries the same "Número atual: 0" description used for items 001 and
			// 002.
			grupo = Item084(grupo, CriarSelecao("Número atual: 0", terceiroId.ToString()));
			grupo = Item085(grupo, CriarSelecao("Número atual: 0", quartoId.ToString()));
			grupo = Item086(grupo, CriarBoleano(true));
			grupo = Item087(grupo, CriarBoleano(true));
			// The only item whose value comes from registro. ObterDescricao supplies the
			// description, and ObterId's result is converted with ToString for the selected value.
			grupo = Item088(grupo, CriarSelecao(ObterDescricao(registro), ObterId(registro).ToString()));
			grupo = Item089(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item090(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item091(grupo, CriarBoleano(true));
			grupo = Item092(grupo, CriarBoleano(true));
			grupo = Item093(grupo, CriarTexto(string.Empty));
			grupo = Item094(grupo, CriarTexto(string.Empty));
			grupo = Item095(grupo, CriarTexto(string.Empty));
			grupo = Item096(grupo, CriarTexto(string.Empty));
			grupo = Item097(grupo, CriarTexto(string.Empty));
			grupo = Item098(grupo, CriarBoleano(true));
			grupo = Item099(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item100(grupo, CriarTexto(string.Empty));
			grupo = Item101(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item102(grupo, CriarTexto(string.Empty));
			grupo = Item103(grupo, CriarTexto(string.Empty));
			// Item104 and Item238 both use combo value 9. Among the ComboBox values set in this
			// method, only 46 at Item220 is larger.
			grupo = Item104(grupo, CriarComboBox(9));
			grupo = Item105(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item106(grupo, CriarInteiro(1));
			grupo = Item107(grupo, CriarInteiro(1));
			grupo = Item108(grupo, CriarTexto(string.Empty));
			grupo = Item109(grupo, CriarTexto(string.Empty));
			grupo = Item110(grupo, CriarBoleano(false));
			grupo = Item111(grupo, CriarBoleano(false));
			grupo = Item112(grupo, CriarBoleano(false));
			grupo = Item113(grupo, CriarBoleano(false));
			grupo = Item114(grupo, CriarBoleano(false));
			// Items 137 and 170 both default to 5. Other integer defaults in this method are 0, 1,
			// 2 or 1000.
			grupo = Item115(grupo, CriarBoleano(false));
			grupo = Item116(grupo, CriarBoleano(false));
			grupo = Item117(grupo, CriarBoleano(false));
			grupo = Item118(grupo, CriarBoleano(false));
			grupo = Item119(grupo, CriarBoleano(false));
			grupo = Item120(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item121(grupo, CriarTexto(string.Empty));
			grupo = Item122(grupo, CriarBoleano(false));
			grupo = Item123(grupo, CriarBoleano(false));
			grupo = Item124(grupo, CriarBoleano(true));
			// new decimal(10000) is exactly 10000, the only nonzero Decimal in the group. Items
			// 047, 048, 050, 156, 182, 232 and 235 all use decimal.Zero.
			grupo = Item125(grupo, CriarDecimal(new decimal(10000)));
			grupo = Item126(grupo, CriarBoleano(false));
			grupo = Item127(grupo, CriarTexto(string.Empty));
			grupo = Item128(grupo, CriarBoleano(false));
			grupo = Item129(grupo, CriarBoleano(false));
			grupo = Item130(grupo, CriarBoleano(false));
			grupo = Item131(grupo, CriarTexto(string.Empty));
			grupo = Item132(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item133(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item134(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item135(grupo, CriarBoleano(false));
			grupo = Item136(grupo, CriarBoleano(false));
			grupo = Item137(grupo, CriarInteiro(5));
			grupo = Item138(grupo, CriarTexto(string.Empty));
			grupo = Item139(grupo, CriarTexto(string.Empty));
			grupo = Item140(grupo, CriarTexto(string.Empty));
			grupo = Item141(grupo, CriarTexto(string.Empty));
			grupo = Item142(grupo, CriarBoleano(false));
			grupo = Item143(grupo, CriarBoleano(false));
			grupo = Item144(grupo, CriarBoleano(false));
			// This value comes from CriarTipoPadrao instead of the local helpers, and is passed
			// straight to the setter without a Criar call here.
			grupo = Item145(grupo, CriarTipoPadrao());
			grupo = Item146(grupo, CriarBoleano(true));
			grupo = Item147(grupo, CriarBoleano(false));
			grupo = Item148(grupo, CriarBoleano(false));
			grupo = Item149(grupo, CriarInteiro(1));
			grupo = Item150(grupo, CriarBoleano(false));
			grupo = Item151(grupo, CriarBoleano(false));
			grupo = Item152(grupo, CriarInteiro(0));
			grupo = Item153(grupo, CriarInteiro(0));
			grupo = Item154(grupo, CriarBoleano(true));
			grupo = Item155(grupo, CriarBoleano(false));
			grupo = Item156(grupo, CriarDecimal(decimal.Zero));
			grupo = Item157(grupo, CriarTexto(string.Empty));
			grupo = Item158(grupo, CriarBoleano(false));
			grupo = Item159(grupo, CriarBoleano(false));
			grupo = Item160(grupo, CriarBoleano(false));
			grupo = Item161(grupo, CriarBoleano(false));
			grupo = Item162(grupo, CriarBoleano(false));
			grupo = Item163(grupo, CriarBoleano(false));
			grupo = Item164(grupo, CriarTexto(string.Empty));
			// A Senha is built through the text setter with an empty string. It bypasses
			// CriarTexto, which would produce a Texto instead.
			grupo = Item165(grupo, ((TipoFactory)DefinirTexto(NovoTipo(), string.Empty)).Criar<Senha>());
			grupo = Item166(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item167(grupo, CriarInteiro(0));
			grupo = Item168(grupo, CriarInteiro(1));
			grupo = Item169(grupo, CriarBoleano(true));
			grupo = Item170(grupo, CriarInteiro(5));
			grupo = Item171(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item172(grupo, CriarInteiro(2));
			grupo = Item173(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item174(grupo, CriarBoleano(true));
			grupo = Item175(grupo, CriarBoleano(true));
			grupo = Item176(grupo, CriarBoleano(false));
			grupo = Item177(grupo, CriarBoleano(true));
			grupo = Item178(grupo, CriarBoleano(false));
			grupo = Item179(grupo, CriarBoleano(false));
			grupo = Item180(grupo, CriarTexto(string.Empty));
			grupo = Item181(grupo, CriarBoleano(false));
			grupo = Item182(grupo, CriarDecimal(decimal.Zero));
			// This value is created as a Boleano but goes through DefinirLista with an empty
			// sequence rather than DefinirBooleano. It therefore does not share CriarBoleano's
			// path, and its stored content follows the list setter.
			grupo = Item183(grupo, CriarBoleano(false));
			grupo = Item184(grupo, CriarBoleano(false));
			grupo = Item185(grupo, CriarBoleano(false));
			grupo = Item186(grupo, CriarBoleano(false));
			grupo = Item187(grupo, CriarBoleano(false));
			grupo = Item188(grupo, CriarBoleano(false));
			// "Destinatário" is the only non-empty Texto default. Every other Texto in this method
			// starts from string.Empty.
			grupo = Item189(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item190(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item191(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item192(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item193(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item194(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item195(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item196(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item197(grupo, CriarSelecao(string.Empty, string.Empty));
			// Combo value 46 is the largest integer passed to CriarComboBox in this method.
			grupo = Item198(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item199(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item200(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item201(grupo, CriarComboBox(2));
			grupo = Item202(grupo, CriarComboBox(1));
			grupo = Item203(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item204(grupo, CriarLista());
			grupo = Item205(grupo, ((TipoFactory)DefinirLista(NovoTipo(), System.Linq.Enumerable.Empty<object>())).Criar<Boleano>());
			grupo = Item206(grupo, CriarComboBox(1));
			grupo = Item207(grupo, CriarLista());
			grupo = Item208(grupo, CriarBoleano(true));
			grupo = Item209(grupo, CriarBoleano(false));
			grupo = Item210(grupo, CriarBoleano(false));
			grupo = Item211(grupo, CriarTexto("Destinatário"));
			grupo = Item212(grupo, CriarBoleano(true));
			grupo = Item213(grupo, CriarBoleano(true));
			grupo = Item214(grupo, CriarBoleano(true));
			grupo = Item215(grupo, CriarBoleano(true));
			grupo = Item216(grupo, CriarBoleano(true));
			grupo = Item217(grupo, CriarTexto(string.Empty));
			grupo = Item218(grupo, CriarBoleano(false));
			grupo = Item219(grupo, CriarInteiro(0));
			grupo = Item220(grupo, CriarComboBox(46));
			grupo = Item221(grupo, CriarBoleano(false));
			grupo = Item222(grupo, CriarInteiro(1));

			// DateTime.MinValue is 0001-01-01 00:00:00, and only its year, month and day are taken
			// from it.
			System.DateTime minimo = System.DateTime.MinValue;
			// The resulting value is 0001-01-01 08:00:00, the minimum date with the clock set to
			// 08:00. The date part stays at the minimum, and only the hour carries a chosen value.
			grupo = Item223(grupo, ((TipoFactory)DefinirDataHora(NovoTipo(), new System.DateTime(minimo.Year, minimo.Month, minimo.Day, 8, 0, 0))).Criar<DataHora>());
			grupo = Item224(grupo, CriarBoleano(false));
			grupo = Item225(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item226(grupo, CriarBoleano(true));
			grupo = Item227(grupo, CriarBoleano(true));
			grupo = Item228(grupo, CriarBoleano(true));
			grupo = Item229(grupo, CriarBoleano(true));
			grupo = Item230(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item231(grupo, CriarBoleano(false));
			grupo = Item232(grupo, CriarDecimal(decimal.Zero));
			grupo = Item233(grupo, CriarBoleano(false));
			// Item234 repeats combo value 3, as used at Item059. The later Item238 repeats 9 from
			// Item104.
			grupo = Item234(grupo, CriarComboBox(3));
			grupo = Item235(grupo, CriarDecimal(decimal.Zero));
			grupo = Item236(grupo, CriarBoleano(true));
			grupo = Item237(grupo, CriarBoleano(true));
			grupo = Item238(grupo, CriarComboBox(9));
			grupo = Item239(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item240(grupo, CriarBoleano(false));
			grupo = Item241(grupo, CriarBoleano(false));
			grupo = Item242(grupo, CriarSelecao(string.Empty, string.Empty));
			grupo = Item243(grupo, CriarBoleano(false));
			grupo = Item244(grupo, CriarBoleano(false));
			grupo = Item245(grupo, CriarBoleano(true));
			// Ends the chain by casting the builder back to GrupoConfiguracaoFactory and creating
			// a Saida from everything set above. The Saida is what the method returns as its
			// GrupoConfiguracao.
			return ((GrupoConfiguracaoFactory)grupo).Criar<Saida>();
		}
	}
}
