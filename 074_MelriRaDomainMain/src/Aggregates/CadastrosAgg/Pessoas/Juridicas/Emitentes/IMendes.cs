/*
 * Holds a set of settings values (enums, reseller contact strings, two decimal amounts, flags and
 * two collections) that MongoDB's BSON serializer maps. An instance starts from Criar with every
 * member at its default and is filled by chaining Com* calls. Each Com* call writes its value on
 * the receiver and then returns a new copy made by Build through the full constructor. The
 * receiver and the result therefore both carry that change, but later calls on the result no
 * longer reach the receiver. The full constructor is the only path that runs the two collections
 * through ToListEmptyWhenNull.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum.IMendes;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes
{
    /// <summary>
    /// Setters are protected, so outside code changes values only through the public constructor or
    /// the Com* methods.
    /// </summary>
    public class IMendes
    {
        public virtual TipoDeAtividade TipoAtividade { get; protected set; }
        public virtual RegimeEspecial RegimeEspecial { get; protected set; }
        public virtual CodigoFaixa CodigoFaixa { get; protected set; }
        public virtual Perfil Perfil { get; protected set; }
        public virtual string CnpjRevenda { get; protected set; }
        public virtual string RazaoSocialRevenda { get; protected set; }
        public virtual string TelefoneRevenda { get; protected set; }
        public virtual string EmailRevenda { get; protected set; }
        public virtual decimal ValorImplantacao { get; protected set; }
        public virtual decimal ValorMensalidade { get; protected set; }
        public virtual bool AssumirTributacaoParaTodosOsTiposDePessoa { get; protected set; }
        public virtual CnaeCaracTrib CnaeCaracTrib { get; protected set; } // Característica tributária do CNAE
        public virtual IEnumerable<UF> UFs { get; protected set; }
        public virtual IEnumerable<CnaeCaracTrib> CaracteristicasTributarias { get; protected set; }
        /// <summary>
        /// The MongoDB driver uses this value when the element is absent from a stored document. An
        /// object from Criar still starts at the enum's zero value, because the attribute has no
        /// effect in C# construction.
        /// </summary>
        [BsonDefaultValue((SubstitutoDoIcms)1)]
        public virtual SubstitutoDoIcms SubstitutoDoIcms { get; protected set; }
        public virtual FinalidadeMercadoria FinalidadeMercadoria { get; protected set; }
        public virtual bool ProduzidaZonaFrancaManaus { get; protected set; }
        public virtual string Cnae { get; protected set; }
        public virtual bool SanearProdutosSemCodigoBarras { get; protected set; }

        /// <summary>
        /// Used by Criar. It sets nothing, so strings and both collections start null, the decimals
        /// start at 0 and the flags start false.
        /// </summary>
        private IMendes()
        { }

        /// <summary>
        /// Build passes arguments in this exact order. Adding a property means extending this list,
        /// the assignments below and Build together.
        /// </summary>
        public IMendes(TipoDeAtividade tipoAtividade, RegimeEspecial regimeEspecial, CodigoFaixa codigoFaixa, Perfil perfil,
            string cnpjRevenda, string razaoSocialRevenda, string telefoneRevenda, string emailRevenda, decimal valorImplantacao, decimal valorMensalidade,
            bool assumirTributacaoParaTodosOsTiposDePessoa, CnaeCaracTrib cnaeCaracTrib, SubstitutoDoIcms substitutoDoIcms,
            IEnumerable<UF> ufs, IEnumerable<CnaeCaracTrib> caracteristicasTributarias, FinalidadeMercadoria finalidadeMercadoria,
            bool produzidaZonaFrancaManaus, string cnae, bool sanearProdutosSemCodigoBarras)
        {
            TipoAtividade = tipoAtividade;
            RegimeEspecial = regimeEspecial;
            CodigoFaixa = codigoFaixa;
            Perfil = perfil;
            CnpjRevenda = cnpjRevenda;
            RazaoSocialRevenda = razaoSocialRevenda;
            TelefoneRevenda = telefoneRevenda;
            EmailRevenda = emailRevenda;
            ValorImplantacao = valorImplantacao;
            ValorMensalidade = valorMensalidade;
            AssumirTributacaoParaTodosOsTiposDePessoa = assumirTributacaoParaTodosOsTiposDePessoa;
            CnaeCaracTrib = cnaeCaracTrib;
            SubstitutoDoIcms = substitutoDoIcms;
            // Only the two collections are converted here. CnaeCaracTrib and all other values are
            // stored as given.
            UFs = ufs.ToListEmptyWhenNull();
            CaracteristicasTributarias = caracteristicasTributarias.ToListEmptyWhenNull();
            FinalidadeMercadoria = finalidadeMercadoria;
            ProduzidaZonaFrancaManaus = produzidaZonaFrancaManaus;
            Cnae = cnae;
            SanearProdutosSemCodigoBarras = sanearProdutosSemCodigoBarras;
        }

        /// <summary>
        /// Entry point for the fluent chain. The result has not passed through the full
        /// constructor, so UFs and CaracteristicasTributarias are still null until a Com* call
        /// produces a copy.
        /// </summary>
        public static IMendes Criar()
        {
            return new IMendes();
        }

        /// <summary>
        /// Every Com* method follows this pattern. For example, with a = Criar() and b =
        /// a.ComTipoAtividade(t), both a and b hold t. A later b.ComPerfil(p) returns a third
        /// object c, and b and c then hold p while a does not.
        /// </summary>
        public virtual IMendes ComTipoAtividade(TipoDeAtividade tipoAtividade)
        {
            TipoAtividade = tipoAtividade;
            return Build();
        }

        public virtual IMendes ComRegimeEspecial(RegimeEspecial regimeEspecial)
        {
            RegimeEspecial = regimeEspecial;
            return Build();
        }

        public virtual IMendes ComCodigoFaixa(CodigoFaixa codigoFaixa)
        {
            CodigoFaixa = codigoFaixa;
            return Build();
        }

        public virtual IMendes ComPerfil(Perfil perfil)
        {
            Perfil = perfil;
            return Build();
        }

        public virtual IMendes ComCnpjRevenda(string cnpjRevenda)
        {
            CnpjRevenda = cnpjRevenda;
            return Build();
        }

        public virtual IMendes ComRazaoSocialRevenda(string razaoSocialRevenda)
        {
            RazaoSocialRevenda = razaoSocialRevenda;
            return Build();
        }

        public virtual IMendes ComTelefoneRevenda(string telefoneRevenda)
        {
            TelefoneRevenda = telefoneRevenda;
            return Build();
        }

        public virtual IMendes ComEmailRevenda(string emailRevenda)
        {
            EmailRevenda = emailRevenda;
            return Build();
        }

        public virtual IMendes ComValorImplantacao(decimal valorImplantacao)
        {
            ValorImplantacao = valorImplantacao;
            return Build();
        }

        public virtual IMendes ComValorMensalidade(decimal valorMensalidade)
        {
            ValorMensalidade = valorMensalidade;
            return Build();
        }

        public virtual IMendes ComAssumirTributacaoParaTodosOsTiposDePessoa(bool assumirTributacaoParaTodosOsTiposDePessoa)
        {
            AssumirTributacaoParaTodosOsTiposDePessoa = assumirTributacaoParaTodosOsTiposDePessoa;
            return Build();
        }

        public virtual IMendes ComCnaeCaracTrib(CnaeCaracTrib cnaeCaracTrib)
        {
            CnaeCaracTrib = cnaeCaracTrib;
            return Build();
        }

        public virtual IMendes ComSubstitutoDoIcms(SubstitutoDoIcms substitutoDoIcms)
        {
            SubstitutoDoIcms = substitutoDoIcms;
            return Build();
        }

        /// <summary>
        /// The receiver keeps the argument exactly as passed, even null. The returned copy holds
        /// the result of ToListEmptyWhenNull because Build goes through the constructor.
        /// </summary>
        public virtual IMendes ComUfs(IEnumerable<UF> ufs)
        {
            UFs = ufs;
            return Build();
        }

        /// <summary>
        /// Same as ComUfs: the raw enumerable stays on the receiver, and the copy gets the
        /// constructor's conversion.
        /// </summary>
        public virtual IMendes ComCaracteristicasTributarias(IEnumerable<CnaeCaracTrib> caracteristicasTributarias)
        {
            CaracteristicasTributarias = caracteristicasTributarias;
            return Build();
        }

        public virtual IMendes ComFinalidadeMercadoria(FinalidadeMercadoria finalidadeMercadoria)
        {
            FinalidadeMercadoria = finalidadeMercadoria;
            return Build();
        }

        public virtual IMendes ComProduzidaZonaFrancaManaus(bool produzidaZonaFrancaManaus)
        {
            ProduzidaZonaFrancaManaus = produzidaZonaFrancaManaus;
            return Build();
        }

        /// <summary>
        /// This is the only setter that transforms its input, passing the value through
        /// ApenasNumeros. A cnae given straight to the constructor is stored unchanged.
        /// </summary>
        public virtual IMendes ComCnae(string cnae)
        {
            Cnae = cnae.ApenasNumeros();
            return Build();
        }

        public virtual IMendes ComSanearProdutosSemCodigoBarras(bool sanearProdutosSemCodigoBarras)
        {
            SanearProdutosSemCodigoBarras = sanearProdutosSemCodigoBarras;
            return Build();
        }

        /// <summary>
        /// Several parameters share a type, such as the four reseller strings, the two decimals and
        /// the boolean flags. Swapping two of them here would still compile while silently moving
        /// values between properties.
        /// </summary>
        private IMendes Build()
        {
            return new IMendes(TipoAtividade, RegimeEspecial, CodigoFaixa, Perfil,
                CnpjRevenda, RazaoSocialRevenda, TelefoneRevenda, EmailRevenda, ValorImplantacao, ValorMensalidade,
                AssumirTributacaoParaTodosOsTiposDePessoa, CnaeCaracTrib, SubstitutoDoIcms, UFs,
                CaracteristicasTributarias, FinalidadeMercadoria, ProduzidaZonaFrancaManaus, Cnae, SanearProdutosSemCodigoBarras);
        }
    }
}
