/*
 * Builds one Registro2081 for each document referenced by a NotaFiscal, copying number, party,
 * model, date, series and access key from the referenced document. Each reference is resolved
 * through the shared ArquivoDominioBuilder instance. That lookup must be able to answer when
 * CriarRegistro2081 runs, after Criar and ComNotaFiscal.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro2081Builder
    {
        private Registro2081Builder()
        {
        }


        private Registro2081Builder(NotaFiscal notafiscal)
        {
            this.NotaFiscal = notafiscal;
        }


        /// <summary>
        /// Returns a new builder holding the same NotaFiscal, and ComNotaFiscal has already set it
        /// on the current instance as well.
        /// </summary>
        protected virtual Registro2081Builder Build()
        {
            return new Registro2081Builder(this.NotaFiscal);
        }



        public static Registro2081Builder Criar()
        {
            return new Registro2081Builder();
        }



        public virtual Registro2081Builder ComNotaFiscal(NotaFiscal notafiscal)
        {
            this.NotaFiscal = notafiscal;
            return this.Build();
        }



        public virtual NotaFiscal NotaFiscal { get; protected set; }



        public virtual IEnumerable<Registro2081> CriarRegistro2081()
        {
            var lista = new List<Registro2081>();

            foreach (var movReferenciada in this.NotaFiscal.ObterNotasReferenciadas())
            {
                // The as-cast gives null both when no movement is found and when the movement is
                // not a DocumentoFiscal. Either case skips the reference, so the list can be
                // shorter than the references.
                var movimentacao = ArquivoDominioBuilder.GetInstance().ActionObterMovimentacaoPorId(movReferenciada.MovimentacaoReferencia) as DocumentoFiscal;

                if (movimentacao.IsNull())
                    continue;

                lista.Add(Registro2081.Criar()
                    .ComEntrada(movimentacao.Is<IMovimentacaoEntrada>())
                    .ComDocumento(movimentacao.Numero)
                    .ComClienteFornecedor(movimentacao.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico())
                    .ComModelo(movimentacao.Modelo.Modelo)
                    .ComDataEmissao(movimentacao.DataHoraEmissao)
                    .ComSerie(movimentacao.Serie)
                    .ComSubSerie(movimentacao.To<NotaFiscalCompra>()?.SubSerie)
                    .ComEmissaoPropria(movimentacao.IsNot<NotaFiscalCompra>())
                    .ComChaveAcesso(movimentacao.ObterChaveAcesso()));
            }

            return lista;
        }




    }
}
