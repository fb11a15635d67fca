/*
 * Resolves a boleto's charge type (tipo de cobrança) for a given bank. TipoCobranca takes a
 * numeric bank code, picks one bank-specific class in InstanciaTipoCobranca, and then forwards
 * Codigo, Descricao and Banco to that instance. Each bank class casts the requested charge-type
 * number to its own enum in CarregarTipoCobranca. It then stores a fixed Codigo and a description,
 * taken from the enum through Utils.RetornarDescricao or, for unmatched numbers, from a literal.
 * The bank choice is made once, in the constructor, so a different bank needs a new TipoCobranca.
 * Failures are rethrown as new Exception objects that keep the original as InnerException.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoCobranca
{

    /// <summary>
    /// Base for the charge-type classes: plain virtual auto-properties that the bank classes fill
    /// from their constructors and that TipoCobranca overrides to delegate. No constructor in this
    /// file sets Banco, so it stays null until a caller assigns it.
    /// </summary>
    public abstract class AbstractTipoCobranca : ITipoCobranca
    {
        #region ITipoCobranca Members

        /// <summary>
        /// In the bank classes this holds the literal chosen in each switch case, not the number
        /// passed to the constructor.
        /// </summary>
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; }
        public virtual Banco.IBanco Banco { get; set; }

        #endregion
    }

    /// <summary>
    /// Classe que encapsula o tipo de cobranca do boleto.
    /// </summary>
    public class TipoCobranca : AbstractTipoCobranca
    {
        /// <summary>
        /// Bank-specific instance that the three overridden properties read and write. Only
        /// InstanciaTipoCobranca assigns it, so the inherited auto-properties of TipoCobranca
        /// itself are never used.
        /// </summary>
        private ITipoCobranca _iTipoCobranca;

        /// <summary>
        /// Leaves _iTipoCobranca unassigned, and every overridden property below reads through that
        /// field.
        /// </summary>
        internal TipoCobranca() { }

        /// <summary>
        /// Passes 0 as the charge-type number, so the chosen bank class resolves 0 through its own
        /// switch. It lands on whichever enum member equals 0, or else on that class's default
        /// branch.
        /// </summary>
        public TipoCobranca(int codigoBanco)
        {
            InstanciaTipoCobranca(codigoBanco, 0);
        }

        /// <summary>
        /// Example: a Caixa bank code with a number whose cast equals
        /// EnumTipoCobrancaCaixa.CobrancaCaucionada yields Codigo 3. A number matching no member
        /// yields Codigo 1 and "Cobrança Simples".
        /// </summary>
        public TipoCobranca(int codigoBanco, int codigoTipoCobranca)
        {
            InstanciaTipoCobranca(codigoBanco, codigoTipoCobranca);
        }

        /// <summary>
        /// Reads and writes go to the wrapped bank instance, not to this object's own backing
        /// field.
        /// </summary>
        public override Banco.IBanco Banco
        {
            get { return _iTipoCobranca.Banco; }
            set { _iTipoCobranca.Banco = value; }
        }

        /// <summary>
        /// Writing Codigo through here replaces the code the bank class chose, but Descricao is
        /// left unchanged, so the two can stop matching.
        /// </summary>
        public override int Codigo
        {
            get { return _iTipoCobranca.Codigo; }
            set { _iTipoCobranca.Codigo = value; }
        }

        public override string Descricao
        {
            get { return _iTipoCobranca.Descricao; }
            set { _iTipoCobranca.Descricao = value; }
        }

        /// <summary>
        /// Maps a numeric bank code, compared against EnumBancoCodigoNumerico members, to one bank
        /// class and forwards the charge-type number unchanged. Each bank class reads that number
        /// against its own enum.
        /// </summary>
        private void InstanciaTipoCobranca(int codigoBanco, int codigoTipoCobranca)
        {
            try
            {
                switch (codigoBanco)
                {                   
                    case (int)EnumBancoCodigoNumerico.BancoBrasil:
                        _iTipoCobranca = new TipoCobrancaBancoBrasil(codigoTipoCobranca);
                        break;
                    case (int)EnumBancoCodigoNumerico.Caixa:
                        _iTipoCobranca = new TipoCobrancaCaixa(codigoTipoCobranca);
                        break;
                    case (int)EnumBancoCodigoNumerico.Banrisul:
                        _iTipoCobranca = new TipoCobrancaBanrisul(codigoTipoCobranca);
                        break;
                    case (int)EnumBancoCodigoNumerico.Santander:
                    // The three Santander bank codes share one class, so for the same charge-type
                    // number they produce identical Codigo and Descricao.
                    case (int)EnumBancoCodigoNumerico.SantanderCNAB400:
                    case (int)EnumBancoCodigoNumerico.SantanderCNAB240:
                        _iTipoCobranca = new TipoCobrancaSantander(codigoTipoCobranca);
                        break;                    
                    case (int)EnumBancoCodigoNumerico.Sicoob:
                        _iTipoCobranca = new TipoCobrancaSicoob(codigoTipoCobranca);
                        break;
                    case (int)EnumBancoCodigoNumerico.Sicredi:
                        _iTipoCobranca = new TipoCobrancaSicredi(codigoTipoCobranca);
                        break;
                    case (int)EnumBancoCodigoNumerico.NordesteCodigoFebraban:
                        _iTipoCobranca = new TipoCobrancaNordeste(codigoTipoCobranca);
                        break;
                    case (int)EnumBancoCodigoNumerico.Safra:
                        _iTipoCobranca = new TipoCobrancaSafra(codigoTipoCobranca);
                        break;
                    case (int)EnumBancoCodigoNumerico.Ailos:
                        _iTipoCobranca = new TipoCobrancaAilos(codigoTipoCobranca);
                        break;
                    case (int)EnumBancoCodigoNumerico.Btg:
                        _iTipoCobranca = new TipoCobrancaBtg(codigoTipoCobranca);
                        break;
                    // A bank code without a case throws here. The catch below wraps this exception
                    // too, so callers see its message after the transaction error prefix.
                    default:
                        throw new Exception("Tipo de cobrança não implementado: " + codigoTipoCobranca);
                }
            }
            catch (Exception e)
            {
                // Wraps everything raised in the switch, including bank-class constructor
                // failures. Those failures already carry two "Erro ao carregar objeto" layers, so
                // the original exception from the bank class sits three InnerException levels
                // below the one thrown here.
                throw new Exception("Erro durante a execução da transação. " + e.Message, e);
            }
        }
    }

    /// <summary>
    /// Classe que encapsula o tipo de cobranca do boleto.
    /// </summary>
    public class TipoCobrancaNordeste : AbstractTipoCobranca
    {
        /// <summary>
        /// A failure in CarregarTipoCobranca, which already wraps its own error, is wrapped again
        /// here with the same message. Callers therefore get two nested "Erro ao carregar objeto"
        /// layers above the original exception.
        /// </summary>
        public TipoCobrancaNordeste(int codigo)
        {
            try
            {
                CarregarTipoCobranca(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        private void CarregarTipoCobranca(int idCodigo)
        {
            try
            {
                // Casting an int to an enum never throws in C#, so any idCodigo reaches the
                // switch, and numbers with no named member take the default branch. Within this
                // try, the calls that can fail are those to Utils.RetornarDescricao.
                var enumTipoCobrancaNordeste = (EnumTipoCobrancaNordeste)idCodigo;
                switch (enumTipoCobrancaNordeste)
                {
                    // The code depends on whether collection is simple or linked, not on who
                    // issues the boleto. Both simple members give 21 and both linked members give
                    // 41.
                    case EnumTipoCobrancaNordeste.CobrancaSimplesEscrituralBoletoEmitidoPeloBanco:
                        Codigo = 21;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaNordeste.CobrancaSimplesEscrituralBoletoEmitidoPeloBanco);
                        break;
                    case EnumTipoCobrancaNordeste.CobrancaVinculadaBoletoEmitidoPeloBanco:
                        Codigo = 41;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaNordeste.CobrancaVinculadaBoletoEmitidoPeloBanco);
                        break;
                    case EnumTipoCobrancaNordeste.CobrancaSimplesBoletoEmitidoPeloCliente:
                        Codigo = 21;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaNordeste.CobrancaSimplesBoletoEmitidoPeloCliente);
                        break;
                    case EnumTipoCobrancaNordeste.CobrancaVinculadaBoletoEmitidoPeloCliente:
                        Codigo = 41;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaNordeste.CobrancaVinculadaBoletoEmitidoPeloCliente);
                        break;
                    // The only member mapped to 51.
                    case EnumTipoCobrancaNordeste.CobrancaSimplificadaSemRegistro:
                        Codigo = 51;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaNordeste.CobrancaSimplificadaSemRegistro);
                        break;
                    // An unknown number gets code 21 and a literal naming the client-issued simple
                    // charge, so it matches CobrancaSimplesBoletoEmitidoPeloCliente in Codigo. Its
                    // description comes from this literal rather than from the enum.
                    default:
                        Codigo = 21;
                        Descricao = "Cobrança Simples - Boleto Emitido Pelo Cliente";
                        break;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }
        
    }

    /// <summary>
    /// Classe que encapsula o tipo de cobranca do boleto.
    /// </summary>
    public class TipoCobrancaBancoBrasil : AbstractTipoCobranca
    {
        /// <summary>
        /// Same wrapping as the other bank constructors. The number is never rejected, because
        /// unmatched values fall to the default case.
        /// </summary>
        public TipoCobrancaBancoBrasil(int codigo)
        {
            try
            {
                CarregarTipoCobranca(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        private void CarregarTipoCobranca(int idCodigo)
        {
            try
            {
                var enumTipoCobrancaBancoBrasil = (EnumTipoCobrancaBancoBrasil)idCodigo;
                switch (enumTipoCobrancaBancoBrasil)
                {
                    // This class produces only codes 1, 2 and 4, and no case yields 3.
                    case EnumTipoCobrancaBancoBrasil.Simples:
                        Codigo = 1;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaBancoBrasil.Simples);
                        break;
                    case EnumTipoCobrancaBancoBrasil.VinculadaCaucionada:
                        Codigo = 2;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaBancoBrasil.VinculadaCaucionada);
                        break;
                    case EnumTipoCobrancaBancoBrasil.Descontada:
                        Codigo = 4;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaBancoBrasil.Descontada);
                        break;
                    // Unmatched numbers become Simples, code 1, with a literal description instead
                    // of one read from the enum.
                    default:
                        Codigo = 1;
                        Descricao = "Simples";
                        break;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }
    }

    /// <summary>
    /// Classe que encapsula o tipo de cobranca do boleto.
    /// </summary>
    public class TipoCobrancaBanrisul : AbstractTipoCobranca
    {
        /// <summary>
        /// Same constructor pattern as the other bank classes; only CarregarTipoCobranca differs.
        /// </summary>
        public TipoCobrancaBanrisul(int codigo)
        {
            try
            {
                CarregarTipoCobranca(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        private void CarregarTipoCobranca(int idCodigo)
        {
            try
            {
                var enumTipoCobrancaBanrisul = (EnumTipoCobrancaBanrisul)idCodigo;
                // Both branches store Codigo 8, so the requested number only decides whether the
                // description comes from the enum or from the literal below.
                if (enumTipoCobrancaBanrisul == EnumTipoCobrancaBanrisul.CobrancaCredenciadaBanrisulCcbSimples)
                {                    
                    Codigo = 8;
                    Descricao = Utils.RetornarDescricao(EnumTipoCobrancaBanrisul.CobrancaCredenciadaBanrisulCcbSimples);
                }
                else
                {
                    Codigo = 8;
                    Descricao = "Cobrança Credenciada Banrisul - CCB";
                }                
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }
    }

    public class TipoCobrancaSafra : AbstractTipoCobranca
    {
        /// <summary>
        /// No XML summary on this class, but it follows the same constructor pattern and wrapping
        /// as its siblings.
        /// </summary>
        public TipoCobrancaSafra(int codigo)
        {
            try
            {
                CarregarTipoCobranca(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        private void CarregarTipoCobranca(int idCodigo)
        {
            try
            {
                var enumTipoCobrancaSafra = (EnumTipoCobrancaSafra)idCodigo;
                // Convencional maps to 1 and Direta maps to 2.
                switch (enumTipoCobrancaSafra)
                {
                    case EnumTipoCobrancaSafra.Convencional:
                        Codigo = 1;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaSafra.Convencional);
                        break;
                    case EnumTipoCobrancaSafra.Direta:
                        Codigo = 2;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaSafra.Direta);
                        break;
                    // Unlike most bank classes here, the fallback is the second option, Direta
                    // with code 2, rather than code 1.
                    default:
                        Codigo = 2;
                        Descricao = "Direta";
                        break;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }
    }

    /// <summary>
    /// Classe que encapsula o tipo de cobranca do boleto.
    /// </summary>
    public class TipoCobrancaCaixa : AbstractTipoCobranca
    {
        /// <summary>
        /// Same constructor pattern; any exception from loading is rewrapped once more here.
        /// </summary>
        public TipoCobrancaCaixa(int codigo)
        {
            try
            {
                CarregarTipoCobranca(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        private void CarregarTipoCobranca(int idCodigo)
        {
            try
            {
                var enumTipoCobrancaCaixa = (EnumTipoCobrancaCaixa)idCodigo;
                // This class produces only codes 1, 3 and 4, and no case yields 2.
                switch (enumTipoCobrancaCaixa)
                {
                    case EnumTipoCobrancaCaixa.CobrancaSimples:
                        Codigo = 1;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaCaixa.CobrancaSimples);
                        break;
                    case EnumTipoCobrancaCaixa.CobrancaCaucionada:
                        Codigo = 3;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaCaixa.CobrancaCaucionada);
                        break;
                    case EnumTipoCobrancaCaixa.CobrancaDescontada:
                        Codigo = 4;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaCaixa.CobrancaDescontada);
                        break;
                    // Unmatched numbers fall back to simple collection with code 1 and a literal
                    // description.
                    default:
                        Codigo = 1;
                        Descricao = "Cobrança Simples";
                        break;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }
    }

    /// <summary>
    /// Classe que encapsula o tipo de cobranca do boleto.
    /// </summary>
    public class TipoCobrancaSantander : AbstractTipoCobranca
    {
        /// <summary>
        /// Same constructor pattern as the other bank classes.
        /// </summary>
        public TipoCobrancaSantander(int codigo)
        {
            try
            {
                CarregarTipoCobranca(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        private void CarregarTipoCobranca(int idCodigo)
        {
            try
            {
                var enumTipoCobrancaSantander = (EnumTipoCobrancaSantander)idCodigo;
                // Plain kinds map to 1, 3 and 4, and their registered (ComRegistro) counterparts
                // map to 5 and 6.
                switch (enumTipoCobrancaSantander)
                {
                    case EnumTipoCobrancaSantander.CobrancaSimples:
                        Codigo = 1;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaSantander.CobrancaSimples);
                        break;
                    case EnumTipoCobrancaSantander.CobrancaCaucionada:
                        Codigo = 3;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaSantander.CobrancaCaucionada);
                        break;
                    case EnumTipoCobrancaSantander.CobrancaDescontada:
                        Codigo = 4;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaSantander.CobrancaDescontada);
                        break;
                    case EnumTipoCobrancaSantander.CobrancaSimplesComRegistro:
                        Codigo = 5;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaSantander.CobrancaSimplesComRegistro);
                        break;
                    case EnumTipoCobrancaSantander.CobrancaCaucionadaComRegistro:
                        Codigo = 6;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaSantander.CobrancaCaucionadaComRegistro);
                        break;
                    // The fallback is the registered simple charge, code 5, not the plain
                    // CobrancaSimples code 1. An unknown number therefore behaves like
                    // CobrancaSimplesComRegistro except for where the description comes from.
                    default:
                        Codigo = 5;
                        Descricao = "Cobrança Simples (Rápida com Registro)";
                        break;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }
    }

    /// <summary>
    /// Classe que encapsula o tipo de cobranca do boleto.
    /// </summary>
    public class TipoCobrancaBtg : AbstractTipoCobranca
    {
        /// <summary>
        /// Same constructor pattern as the other bank classes.
        /// </summary>
        public TipoCobrancaBtg(int codigo)
        {
            try
            {
                CarregarTipoCobranca(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        private void CarregarTipoCobranca(int idCodigo)
        {
            try
            {
                var enumTipoCobrancaBtg = (EnumTipoCobrancaBtg)idCodigo;
                // Codes 1 to 3 are assigned in the order of the three cases below.
                switch (enumTipoCobrancaBtg)
                {
                    case EnumTipoCobrancaBtg.ComCadastramentoCobrancaRegistrada:
                        Codigo = 1;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaBtg.ComCadastramentoCobrancaRegistrada);
                        break;
                    case EnumTipoCobrancaBtg.SemCadastramento:
                        Codigo = 2;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaBtg.SemCadastramento);
                        break;
                    case EnumTipoCobrancaBtg.ComCadastramentoRecusaDoDebitoAutomatico:
                        Codigo = 3;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaBtg.ComCadastramentoRecusaDoDebitoAutomatico);
                        break;
                    // Falls back to code 1, the same code as ComCadastramentoCobrancaRegistrada,
                    // but with a literal description.
                    default:
                        Codigo = 1;
                        Descricao = "Com Cadastramento (Cobrança Registrada)";
                        break;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }
    }

    /// <summary>
    /// Classe que encapsula o tipo de cobranca do boleto.
    /// </summary>
    public class TipoCobrancaSicoob : AbstractTipoCobranca
    {
        /// <summary>
        /// Same constructor pattern as the other bank classes.
        /// </summary>
        public TipoCobrancaSicoob(int codigo)
        {
            try
            {
                CarregarTipoCobranca(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        private void CarregarTipoCobranca(int idCodigo)
        {
            try
            {
                var enumTipoCobrancaSicoob = (EnumTipoCobrancaSicoob)idCodigo;
                // Simples maps to 1, GarantidaVinculada to 2 and GarantidaDescontada to 3.
                switch (enumTipoCobrancaSicoob)
                {
                    case EnumTipoCobrancaSicoob.Simples:
                        Codigo = 1;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaSicoob.Simples);
                        break;
                    case EnumTipoCobrancaSicoob.GarantidaVinculada:
                        Codigo = 2;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaSicoob.GarantidaVinculada);
                        break;
                    case EnumTipoCobrancaSicoob.GarantidaDescontada:
                        Codigo = 3;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaSicoob.GarantidaDescontada);
                        break;
                    // Unmatched numbers fall back to Simples, code 1, with a literal description.
                    default:
                        Codigo = 1;
                        Descricao = "Simples";
                        break;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }
    }

    /// <summary>
    /// Classe que encapsula o tipo de cobranca do boleto.
    /// </summary>
    public class TipoCobrancaAilos : AbstractTipoCobranca
    {
        /// <summary>
        /// Same constructor pattern as the other bank classes.
        /// </summary>
        public TipoCobrancaAilos(int codigo)
        {
            try
            {
                CarregarTipoCobranca(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        private void CarregarTipoCobranca(int idCodigo)
        {
            try
            {
                var enumTipoCobrancaAilos = (EnumTipoCobrancaAilos)idCodigo;
                // Every input gives Codigo 1. The comparison only chooses between the enum-derived
                // description and the literal below.
                if (enumTipoCobrancaAilos == EnumTipoCobrancaAilos.ComRegistro)
                {
                    Codigo = 1;
                    Descricao = Utils.RetornarDescricao(EnumTipoCobrancaAilos.ComRegistro);
                }
                else
                {
                    Codigo = 1;
                    Descricao = "Cobrança Simples com Registro";
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }
    }

    public class TipoCobrancaSicredi : AbstractTipoCobranca
    {
        /// <summary>
        /// No XML summary on this class, but it uses the same constructor pattern and wrapping as
        /// its siblings.
        /// </summary>
        public TipoCobrancaSicredi(int codigo)
        {
            try
            {
                CarregarTipoCobranca(codigo);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }

        private void CarregarTipoCobranca(int idCodigo)
        {
            try
            {
                var enumTipoCobrancaSicredi = (EnumTipoCobrancaSicredi)idCodigo;
                // ComRegistro maps to 1 and SemRegistro to 3, so no case here yields 2.
                switch (enumTipoCobrancaSicredi)
                {
                    case EnumTipoCobrancaSicredi.ComRegistro:
                        Codigo = 1;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaSicredi.ComRegistro);
                        break;

                    case EnumTipoCobrancaSicredi.SemRegistro:
                        Codigo = 3;
                        Descricao = Utils.RetornarDescricao(EnumTipoCobrancaSicredi.SemRegistro);
                        break;

                    // Unmatched numbers fall back to the registered charge, code 1, with a literal
                    // description.
                    default:
                        Codigo = 1;
                        Descricao = "Com registro";
                        break;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar objeto", e);
            }
        }
    }
}
