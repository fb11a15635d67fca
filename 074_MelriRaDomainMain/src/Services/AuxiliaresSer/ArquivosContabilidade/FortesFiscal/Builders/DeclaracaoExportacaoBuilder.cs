/*
 * Turns export declarations into Rex records for a Fortes Fiscal accounting file and hands them to
 * the shared file builder. Callers chain Init, ComParametros and ComDeclaracoesExportacao, then
 * call Build. Each Rex carries one Dfe entry per item of each outgoing NF-e linked to the
 * declaration. For indirect exports, each Dfe also carries Oei entries taken from the item's
 * export details.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposNaturezaExportacao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;

using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.RegistrosInformacaoExportacao;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders
{
    public class DeclaracaoExportacaoBuilder
    {
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }
        /// <summary>
        /// Must be set before Build, because CriarRegistrosRex calls Select on it and LINQ throws
        /// on a null source.
        /// </summary>
        public virtual IEnumerable<DeclaracaoExportacao> DeclaracoesExportacao { get; protected set; }

        /// <summary>
        /// A private constructor means instances come only from Init.
        /// </summary>
        private DeclaracaoExportacaoBuilder()
        {
        }

        public static DeclaracaoExportacaoBuilder Init()
        {
            return new DeclaracaoExportacaoBuilder();
        }

        public virtual DeclaracaoExportacaoBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        public virtual DeclaracaoExportacaoBuilder ComDeclaracoesExportacao(IEnumerable<DeclaracaoExportacao> declaracoesExportacao)
        {
            DeclaracoesExportacao = declaracoesExportacao;
            return this;
        }

        public virtual void Build()
        {
            // The records are attached to the file held by the ArquivoFortesFiscalBuilder instance
            // returned by GetInstance, so Build returns nothing.
            ArquivoFortesFiscalBuilder.GetInstance()
                .Arquivo()
                .ComRex(HelperIEnumerable.ToListEmptyWhenNull(CriarRegistrosRex()));
        }

        /// <summary>
        /// The declaration's type, nature, bill-of-lading type and country objects are dereferenced
        /// for their codes, so each must be non-null.
        /// </summary>
        private IEnumerable<Rex> CriarRegistrosRex()
        {
            return DeclaracoesExportacao
                .Select(declaracaoExportacao => Rex
                    .Criar()
                    .ComTipoDocumento(declaracaoExportacao.TipoDocumentoExportacao.Codigo)
                    .ComNumeroDeclaracao(declaracaoExportacao.Numero)
                    .ComDataDeclaracao(declaracaoExportacao.Data)
                    .ComNaturezaExportacao(declaracaoExportacao.TipoNaturezaExportacao.Codigo)
                    .ComNumeroRegistroExportacao(declaracaoExportacao.NumeroRegistro)
                    .ComDataRegistroExportacao(declaracaoExportacao.DataRegistro)
                    .ComNumeroConhecimentoEmbarque(declaracaoExportacao.NumeroConhecimentoEmbarque)
                    .ComDataConhecimentoEmbarque(declaracaoExportacao.DataConhecimentoEmbarque)
                    .ComDataAverbacao(declaracaoExportacao.DataAverbacao)
                    .ComTipoConhecimentoEmbarque(declaracaoExportacao.TipoConhecimentoEmbarque.Codigo)
                    .ComPais(declaracaoExportacao.Pais.CodigoBacen)
                    .ComDfe(declaracaoExportacao.NotasFiscaisEletronicasSaidaExportacao
                        .SelectMany(nfe => nfe.Itens.Select(item =>
                        {
                            // A Dfe is created per item, not per NF-e. An NF-e with three items
                            // yields three Dfe entries that repeat its key, series, number and
                            // date and differ only in product.
                            var dfe = Dfe
                                .Criar()
                                .ComChaveEletronica(nfe.ChaveAcesso)
                                .ComSerie(nfe.Serie)
                                .ComNumero(nfe.Numero)
                                .ComData(nfe.DataHoraEmissao)
                                .ComProduto(item.ProdutoServicoEmpresaReferencia.Increment);

                            var itemExportacao = item as IItemDocumentoFiscalSaidaProdutoExportacao;

                            // Oei entries are added only when the nature is Indireta and the item
                            // implements the export item interface. Any other item keeps a plain
                            // Dfe.
                            if (declaracaoExportacao.TipoNaturezaExportacao is Indireta && itemExportacao != null)
                            {
                                // Series and number are cut from the export NF-e key: 3 characters
                                // at 22 and 9 at 25. In the 44-digit key these follow state,
                                // year-month, CNPJ and model (2+4+14+2 = 22). The date comes from
                                // the outgoing NF-e, not the export note.
                                dfe = dfe.ComOei(itemExportacao.DetalhesExportacao
                                    .Select(detalheExportacao => Oei
                                        .Criar()
                                        .ComChaveEletronica(detalheExportacao.ChaveAcessoNfeExportacao)
                                        .ComSerie(HelperString.CopiarTexto(detalheExportacao.ChaveAcessoNfeExportacao, 22, 3, true))
                                        .ComNumero(HelperString.CopiarTexto(detalheExportacao.ChaveAcessoNfeExportacao, 25, 9, true))
                                        .ComData(nfe.DataHoraEmissao)
                                        .ComUnidadeMedida(item.ProdutoServico.UnidadeMedida.Sigla)
                                        .ComQuantidade(detalheExportacao.QuantidadeExportacao)
                                        .ComNumeroMemorando(detalheExportacao.NumeroRegistroExportacao)));
                            }

                            return dfe;
                        }))));
        }
    }
}
