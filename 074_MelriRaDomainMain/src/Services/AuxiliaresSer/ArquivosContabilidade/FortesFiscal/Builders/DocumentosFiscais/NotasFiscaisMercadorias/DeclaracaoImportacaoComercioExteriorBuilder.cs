/*
 * Turns the import declarations of one fiscal document item into Dip records for the accounting
 * file, one per declaration. A single shared builder instance holds the item and the file
 * parameters. Callers set both through ComItem and ComParametros before calling Build.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte;
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias {
    public class DeclaracaoImportacaoComercioExteriorBuilder {

        /// <summary>
        /// Only instance, so Item and Parametros set by one caller stay for the next until
        /// replaced.
        /// </summary>
        private static DeclaracaoImportacaoComercioExteriorBuilder Instance;
        public virtual IItemDocumentoFiscalProdutoImportacao Item {
            get;
            protected set;
        }

        public virtual ParametrosArquivoContabilidade Parametros {
            get;
            protected set;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DeclaracaoImportacaoComercioExteriorBuilder() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DeclaracaoImportacaoComercioExteriorBuilder GetInstance() {
            // Created lazily on the first call, and every later call returns that same object.
            if (Instance == null) {
                Instance = new DeclaracaoImportacaoComercioExteriorBuilder();
            }
            return Instance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DeclaracaoImportacaoComercioExteriorBuilder ComItem(IItemDocumentoFiscalProdutoImportacao item) {
            // Returns this so the setters and Build can be chained.
            Item = item;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DeclaracaoImportacaoComercioExteriorBuilder ComParametros(ParametrosArquivoContabilidade parametros) {
            Parametros = parametros;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Dip> Build() {
            // The AFRMM value is taken only when the transport route converts to Maritima,
            // otherwise zero. The acquirer CNPJ is passed as null. The acquirer state comes from
            // the company's main national address, so it is the same for every declaration of the
            // item.
            return Item.Declaracoes.Select(x => Dip.Criar().ComNumeroDocumentoImportacao(x.Numero).ComDataRegistro(x.Data).ComLocalDesembaraco(x.LocalDesembaraco).ComUfDesembaraco(x.UF.Sigla).ComDataDesembaraco(x.DataDesembaraco).ComCodigoExportador(x.CodigoExportador).ComViaTransporte(x.TipoViaTransporte.Codigo).ComValorAfrmm(x.TipoViaTransporte.To<Maritima>() != null ? x.TipoViaTransporte.To<Maritima>().ValorAFRMM : decimal.Zero).ComFormaIntermediacao(x.TipoIntermedio.Codigo).ComCnpjAdquirente(null).ComUfAdquirente(Parametros.ObterEmpresa().Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla)).ToListEmptyWhenNull();
        }
    }
}
