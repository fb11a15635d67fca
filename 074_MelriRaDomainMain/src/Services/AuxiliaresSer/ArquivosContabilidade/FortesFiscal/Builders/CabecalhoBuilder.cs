/*
 * Fills the header record of a Fortes Fiscal file and attaches it to the file held by the shared
 * instance from ArquivoFortesFiscalBuilder.GetInstance(). Callers use Init, then ComParametros,
 * then Build. Build reads every header value from the stored parameters, so they must be set
 * first.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders
{
    public class CabecalhoBuilder
    {
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        private CabecalhoBuilder() { }

        public static CabecalhoBuilder Init()
        {
            return new CabecalhoBuilder();
        }

        /// <summary>
        /// Stores the reference as given and returns the same builder so calls can be chained.
        /// </summary>
        public virtual CabecalhoBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        /// <summary>
        /// Build returns nothing; its result lives only in the shared file instance. If Parametros
        /// was never set, the first access throws a NullReferenceException. The generation time is
        /// the local clock at the moment of the call.
        /// </summary>
        public virtual void Build()
        {
            ArquivoFortesFiscalBuilder
                .GetInstance()
                .Arquivo()
                .ComCab(Cab.Criar()
                .ComSistemaOrigem(string.Format("{0} {1}", HelperObject.To<Emitente>(Parametros.ObterEmpresa()).Sistema.Descricao, InformacoesSistema.ObterReleaseSistema()))
                .ComDataGeracao(System.DateTime.Now)
                .ComEmpresa(Parametros.FortesFiscal.CodigoEstabelecimento)
                .ComEmpresa(Parametros.FortesFiscal.NomeEmpresa)
                .ComDataInicial(Parametros.DataInicial)
                .ComDataFinal(Parametros.DataFinal)
                .ComComentario(string.IsNullOrEmpty(Parametros.FortesFiscal.Observacao) ?
                    string.Format("{0:dd MMMM yyyy} - {1:dd MMMM yyyy}", Parametros.DataInicial, Parametros.DataFinal) :
                    Parametros.FortesFiscal.Observacao)
                .ComAliquotasEspecificas(Parametros.FortesFiscal.RegimeAliquotasEspecificas));
        }
    }
}
