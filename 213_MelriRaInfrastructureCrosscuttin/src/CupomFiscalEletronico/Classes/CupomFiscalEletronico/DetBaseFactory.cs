/*
 * Holds every input for one CFe item and exposes one chained setter per value. The
 * self-referencing generic T lets each setter return the concrete factory type, so chains stay on
 * DetFactory. Setters only store values: nothing is validated or combined until the subclass's
 * Criar reads the fields. Calls may come in any order and the last call for a field wins, which is
 * why DetProjections.Morfar can set the layout version at the end of its chain. A field whose
 * setter is never called keeps its type's default of 0, false or null.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.I01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public abstract class DetBaseFactory<T> where T : DetBaseFactory<T>
    {
        /// <summary>
        /// Fields are protected so DetFactory.Criar reads them directly, and each one is consumed
        /// there.
        /// </summary>
        protected int NumeroItem;
        protected string Codigo;
        protected string CodigoBarras;
        protected string Descricao;
        protected string CodigoNcm;
        protected int Cfop;
        protected string UnidadeMedida;
        protected decimal Quantidade;
        protected decimal PrecoUnitario;
        protected decimal ValorDesconto;
        protected decimal ValorAcrescimo;
        protected decimal ValorImpostoAproximado;
        /// <summary>
        /// Passed to the Det constructor. If SetarVersaoLayoutXml is never called, the enum's
        /// default value is used.
        /// </summary>
        protected VersaoLayoutXml VersaoLayoutXml;
        /// <summary>
        /// Goes to Imposto.SetarICMS in one call together with OrigemMercadoria, PercentualIcms and
        /// IsServico.
        /// </summary>
        protected int CodigoCstCsosn;
        protected int OrigemMercadoria;
        protected decimal PercentualIcms;
        /// <summary>
        /// The five PIS values, and the five COFINS values below, are passed as one group each to
        /// SetarPIS and SetarCOFINS. Which of them take effect is decided by those setters, not by
        /// this class.
        /// </summary>
        protected int CSTPis;
        protected decimal BaseCalculoPis;
        protected decimal QuantidadePis;
        protected decimal ValorUnidadePis;
        protected decimal PercentualPis;
        protected int CSTCofins;
        protected decimal BaseCalculoCofins;
        protected decimal QuantidadeCofins;
        protected decimal ValorUnidadeCofins;
        protected decimal PercentualCofins;
        /// <summary>
        /// ISS inputs for Imposto.SetarISSQN. CodigoAtividadeIss is the only string among them and
        /// goes through LimparEspacos like the other text fields.
        /// </summary>
        protected decimal ValorDeducaoIss;
        protected decimal AliquotaIss;
        protected int CodigoMunicipioOcorrenciaIss;
        protected string CodigoAtividadeIss;
        protected int NaturezaOperacaoIss;
        protected int IndicadorIncentivoIss;
        /// <summary>
        /// Sent to both SetarICMS and SetarISSQN, so this one flag steers both tax groups.
        /// </summary>
        protected bool IsServico;
        protected string InformacaoAdicional;
        /// <summary>
        /// Kept as an integer converted by ToInt, and DetProjections turns 0 back into an empty
        /// string. For example, 2106 is read back as "2106".
        /// </summary>
        protected int Cest;
        /// <summary>
        /// Stored by reference and not enumerated until Criar, which passes it through
        /// ToListEmptyWhenNull into Prod.
        /// </summary>
        protected IEnumerable<ObsFiscoDet> ObsFiscoDets;

        /// <summary>
        /// The cast to T holds because each subclass declares itself as T, as DetFactory does. A
        /// subclass passing another type would fail here with InvalidCastException.
        /// </summary>
        public T SetarNumeroItem(int numeroItem)
        {
            NumeroItem = numeroItem;
            return (T)this;
        }

        /// <summary>
        /// Text inputs go through LimparEspacos before storage, so Criar receives that result
        /// rather than the raw argument. The same applies to every string setter except SetarCest.
        /// </summary>
        public T SetarCodigo(string codigo)
        {
            Codigo = codigo.LimparEspacos();
            return (T)this;
        }

        public T SetarCodigoBarras(string codigoBarras)
        {
            CodigoBarras = codigoBarras.LimparEspacos();
            return (T)this;
        }

        public T SetarDescricao(string descricao)
        {
            Descricao = descricao.LimparEspacos();
            return (T)this;
        }

        public T SetarCodigoNcm(string codigoNcm)
        {
            CodigoNcm = codigoNcm.LimparEspacos();
            return (T)this;
        }

        public T SetarCfop(int cfop)
        {
            Cfop = cfop;
            return (T)this;
        }

        public T SetarUnidadeMedida(string unidadeMedida)
        {
            UnidadeMedida = unidadeMedida.LimparEspacos();
            return (T)this;
        }

        /// <summary>
        /// Quantity and unit price are stored separately, and no line total is computed here.
        /// </summary>
        public T SetarQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return (T)this;
        }

        public T SetarPrecoUnitario(decimal precoUnitario)
        {
            PrecoUnitario = precoUnitario;
            return (T)this;
        }

        /// <summary>
        /// Discount and surcharge are item amounts that Criar copies to Prod.vDesc and Prod.vOutro.
        /// </summary>
        public T SetarValorDesconto(decimal valorDesconto)
        {
            ValorDesconto = valorDesconto;
            return (T)this;
        }

        public T SetarValorAcrescimo(decimal valorAcrescimo)
        {
            ValorAcrescimo = valorAcrescimo;
            return (T)this;
        }

        /// <summary>
        /// Copied to Imposto.vItem12741 by Criar.
        /// </summary>
        public T SetarValorImpostoAproximado(decimal valorImpostoAproximado)
        {
            ValorImpostoAproximado = valorImpostoAproximado;
            return (T)this;
        }

        public T SetarVersaoLayoutXml(VersaoLayoutXml versaoLayoutXml)
        {
            VersaoLayoutXml = versaoLayoutXml;
            return (T)this;
        }

        public T SetarCodigoCstCsosn(int codigoCstCsosn)
        {
            CodigoCstCsosn = codigoCstCsosn;
            return (T)this;
        }

        public T SetarOrigemMercadoria(int origemMercadoria)
        {
            OrigemMercadoria = origemMercadoria;
            return (T)this;
        }

        public T SetarPercentualIcms(decimal percentualIcms)
        {
            PercentualIcms = percentualIcms;
            return (T)this;
        }

        public T SetarCstPis(int cstPis)
        {
            CSTPis = cstPis;
            return (T)this;
        }

        public T SetarBaseCalculoPis(decimal baseCalculoPis)
        {
            BaseCalculoPis = baseCalculoPis;
            return (T)this;
        }

        public T SetarQuantidadePis(decimal quantidadePis)
        {
            QuantidadePis = quantidadePis;
            return (T)this;
        }

        public T SetarValorUnidadePis(decimal valorUnidade)
        {
            ValorUnidadePis = valorUnidade;
            return (T)this;
        }

        public T SetarPercentualPis(decimal percentual)
        {
            PercentualPis = percentual;
            return (T)this;
        }

        public T SetarCstCofins(int cstCofins)
        {
            CSTCofins = cstCofins;
            return (T)this;
        }

        public T SetarBaseCalculoCofins(decimal baseCalculoCofins)
        {
            BaseCalculoCofins = baseCalculoCofins;
            return (T)this;
        }

        public T SetarQuantidadeCofins(decimal quantidadeCofins)
        {
            QuantidadeCofins = quantidadeCofins;
            return (T)this;
        }

        public T SetarValorUnidadeCofins(decimal valorUnidade)
        {
            ValorUnidadeCofins = valorUnidade;
            return (T)this;
        }

        public T SetarPercentualCofins(decimal percentual)
        {
            PercentualCofins = percentual;
            return (T)this;
        }

        public T SetarValorDeducaoIss(decimal valorDeducaoIss)
        {
            ValorDeducaoIss = valorDeducaoIss;
            return (T)this;
        }

        public T SetarAliquotaIss(decimal aliquotaIss)
        {
            AliquotaIss = aliquotaIss;
            return (T)this;
        }

        public T SetarCodigoMunicipioOcorrenciaIss(int codigoMunicipioOcorrenciaIss)
        {
            CodigoMunicipioOcorrenciaIss = codigoMunicipioOcorrenciaIss;
            return (T)this;
        }

        public T SetarCodigoAtividadeIss(string codigoAtividadeIss)
        {
            CodigoAtividadeIss = codigoAtividadeIss.LimparEspacos();
            return (T)this;
        }

        public T SetarNaturezaOperacaoIss(int naturezaOperacaoIss)
        {
            NaturezaOperacaoIss = naturezaOperacaoIss;
            return (T)this;
        }

        public T SetarIndicadorIncentivoIss(int indicadorIncentivoIss)
        {
            IndicadorIncentivoIss = indicadorIncentivoIss;
            return (T)this;
        }

        public T SetarIsServico(bool isServico)
        {
            IsServico = isServico;
            return (T)this;
        }

        public T SetarInformacaoAdicional(string informacaoAdicional)
        {
            InformacaoAdicional = informacaoAdicional.LimparEspacos();
            return (T)this;
        }

        /// <summary>
        /// Converted with ToInt at set time, so Criar only ever sees the integer form.
        /// </summary>
        public T SetarCest(string cest)
        {
            Cest = cest.ToInt();
            return (T)this;
        }

        /// <summary>
        /// Keeps the caller's sequence itself, neither copied nor enumerated here.
        /// </summary>
        public T SetarObsFiscoDet(IEnumerable<ObsFiscoDet> obsFiscoDet)
        {
            ObsFiscoDets = obsFiscoDet;
            return (T)this;
        }
    }
}
