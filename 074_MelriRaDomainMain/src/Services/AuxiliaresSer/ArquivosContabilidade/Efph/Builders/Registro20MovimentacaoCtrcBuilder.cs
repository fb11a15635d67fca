/*
 * Builds one type-20 entry record for each CTRC movement and appends the whole batch to the shared
 * file returned by ArquivoEfphBuilder.GetInstance(). Callers set the movements and parameters
 * through the fluent With methods, then call CriarRegistro20E. Each record gets header fields
 * taken from the movement plus nested records 21, 21C, 22 and 23 produced by sibling builders.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Helpers;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro20MovimentacaoCtrcBuilder
    {
        public virtual IEnumerable<MovimentacaoCtrc> Movimentacoes { get; protected set; }

        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        private Registro20MovimentacaoCtrcBuilder()
        {
        }

        private Registro20MovimentacaoCtrcBuilder(IEnumerable<MovimentacaoCtrc> movimentacoes, ParametrosArquivoContabilidade parametros)
        {
            Movimentacoes = movimentacoes;

            Parametros = parametros;
        }

        /// <summary>
        /// Returns a new builder copying both properties, so a chain like
        /// Criar().ComMovimentacoes(x).ComParametros(p) ends on an object holding both values; the
        /// receiver also keeps them.
        /// </summary>
        protected virtual Registro20MovimentacaoCtrcBuilder Build()
        {
            return new Registro20MovimentacaoCtrcBuilder(Movimentacoes, Parametros);
        }

        public static Registro20MovimentacaoCtrcBuilder Criar()
        {
            return new Registro20MovimentacaoCtrcBuilder();
        }

        public virtual Registro20MovimentacaoCtrcBuilder ComMovimentacoes(IEnumerable<MovimentacaoCtrc> movimentacoes)
        {
            Movimentacoes = movimentacoes;

            return Build();
        }

        public virtual Registro20MovimentacaoCtrcBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;

            return Build();
        }

        /// <summary>
        /// Movimentacoes and Parametros must both be set beforehand, and each movement's Modelo,
        /// ModalidadeFrete, OperacaoFiscal.Cfop and Percentual.SituacaoTributaria are dereferenced
        /// without checks. An empty sequence still adds an empty list to the file.
        /// </summary>
        public virtual void CriarRegistro20E()
        {
            var registros20E = new List<Registro20E>();

            foreach (var mov in Movimentacoes)
            {
                var registro20E = Registro20<Registro20E>.Criar();

                // Only the day of the month is kept here, so a movement issued on the 7th gives 7.
                registro20E.ComDiaEntrada(mov.DataEmissao.Day);
                registro20E.ComDataDocumento(mov.DataEmissao);
                registro20E.ComEspecie(HeperEspecieDocumento.ObterEspecie(mov.Modelo.Modelo));
                registro20E.ComSerie(mov.Serie);

                // Subserie is passed only when the conversion yields a NotaFiscalCompra; otherwise
                // null is passed.
                var notaFiscalCompra = HelperObject.To<NotaFiscalCompra>(mov);
                registro20E.ComSubserie(notaFiscalCompra != null ? notaFiscalCompra.SubSerie : null);

                registro20E.ComCodigoFiscalOperacoes(null);
                registro20E.ComHistoricoIdentificador(Parametros.Efph.HistoricoIdentificadorEntrada);
                registro20E.ComObservacoes(string.Empty);
                registro20E.ComModelo(mov.Modelo.Modelo);
                registro20E.ComModalidadeFrete(mov.ModalidadeFrete.ModalidadeEscrituracaoFiscal);
                registro20E.ComSituacao(mov.ObterSituacaoArquivoEfph());
                // True only when the movement is a NotaFiscalCompra.
                registro20E.ComEmitidoPorTerceiros(HelperObject.Is<NotaFiscalCompra>(mov));
                registro20E.ComExecucaoForaMunicipio(false);
                registro20E.ComExecucaoBensTerceiros(false);
                registro20E.ComCodigoAtividadeServico(string.Empty);
                // Marked electronic whenever a CTe key exists; a null or empty key gives false.
                registro20E.ComDocumentoEletronico(!string.IsNullOrEmpty(mov.ChaveCTe));
                registro20E.ComChaveEletronica(mov.ChaveCTe);
                registro20E.ComComplementoObservacoes(string.Empty);
                registro20E.ComCfop(mov.OperacaoFiscal.Cfop.Codigo);
                registro20E.ComTipoFatura(4);
                registro20E.ComNumeroDocumento(mov.Numero);
                registro20E.ComTipoNfServico(null);
                // The tax situation code is padded to three digits, so 0 becomes "000" and 20
                // becomes "020".
                registro20E.ComCstIcms(mov.Percentual.SituacaoTributaria.Codigo.ToString("000"));

                registro20E.ComRegistro21(Registro21MovimentacaoCtrcBuilder.Criar().ComCtrc(mov).ObterRegistro21());

                // The 21C records are created without any data from the movement.
                registro20E.ComRegistros21C(Registro21CBuilder.Criar().CriarRegistros21C());

                registro20E.ComRegistro22(Registro22Builder.Criar().ComPessoa(mov.Emissor).CriarRegistro22());

                registro20E.ComRegistro23(Registro23MovimentacaoCtrcBuilder.Criar().ComCtrc(mov).CriarRegistro23());

                registros20E.Add(registro20E);
            }

            // All records are appended in one call after the loop, to the single shared file
            // instance that the other record builders also write to.
            ArquivoEfphBuilder.GetInstance().Arquivo().AdicionarRegistros20(registros20E);
        }
    }
}
